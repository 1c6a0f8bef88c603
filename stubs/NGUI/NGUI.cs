// Stand-in for NGUI, the paid Unity UI package that no registry serves: only the widget members the project calls.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 720;
}
