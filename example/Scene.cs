/*
 * Load wires every field by hand, sends Awake to every active object and then Start, and only
 * afterwards sets the static game values, so those values replace any that Awake or Start wrote to
 * the same fields. The Scene it returns keeps the objects Status reads: the heart's scale and
 * material colour, the label texts, the events slider, and what Application was last asked to do.
 * Send works on a snapshot of GameObject.all, and Frames runs Update passes with a fixed step.
 */
using System;
using UnityEngine;

// The game scene, built in code as Unity's scene file would hold it, and the host's part: Awake, Start, frames.
public class Scene
{
	/// <summary>
	/// Each polygon gets four points.
	/// </summary>
	private const int POINTS = 4;
	/// <summary>
	/// Sixty frames of this step make one second of game time.
	/// </summary>
	private const float FRAME_TIME = 1f / 60f;

	public Heart heart;
	public ScaleControl scaleControl;
	public Transform camera;
	public AudioSource hitSound;
	public AudioSource heartbeatSound;
	public GamePlayPanel gamePlayPanel;
	public PausePanel pausePanel;
	public UILabel soundLabel;
	public UILabel musicLabel;
	public UISlider eventsSlider;

	public static Scene Load()
	{
		// Without clearing, Send would also reach the objects of a scene loaded earlier.
		GameObject.all.Clear();
		Scene scene = new Scene();
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<ProjectManager>();
		SoundsManager sounds = managers.AddComponent<SoundsManager>();
		scene.hitSound = Add<AudioSource>("hit", managers);
		scene.heartbeatSound = Add<AudioSource>("heartbeat", managers);
		// SoundsManager looks sounds up by GameObject name, so "hit" and "heartbeat" are the names
		// its Play and SetVolume calls must use.
		sounds.sounds = new AudioSource[] { scene.hitSound, scene.heartbeatSound };
		ColorsManager colors = managers.AddComponent<ColorsManager>();
		// CurrentHeartColor uses index 0 for heart id 0 and id + 1 for any other id, so with two
		// polygons ids 0 and 1 give red and the blue at index 2.
		colors.colors = new Color[] { new Color(1f, 0f, 0f, 1f), new Color(1f, 1f, 1f, 1f), new Color(0f, 0.6f, 1f, 1f), new Color(0.6f, 0f, 1f, 1f) };
		colors.deathColor = new Color(0.2f, 0.2f, 0.2f, 1f);
		colors.deathParticlesColor = new Color(0f, 0f, 0f, 1f);
		colors.winColor = new Color(1f, 0.8f, 0f, 1f);
		colors.winParticlesColor = new Color(1f, 1f, 0.6f, 1f);
		managers.AddComponent<PolygonManager>().polygons = new Polygon[] { AddPolygon("Shape0", 0, managers), AddPolygon("Shape1", 1, managers) };
		scene.camera = Add<CameraShakeControl>("Main Camera", null).transform;

		scene.heart = Add<Heart>("Heart", null);
		scene.heart.gameObject.AddComponent<HeartBeatControl>();
		scene.heart.polygon = AddPolygon("Polygon", 0, scene.heart.gameObject);
		// Status reads this renderer's material colour, so it throws if either is missing.
		scene.heart.polygon.gameObject.AddComponent<Renderer>().material = new Material();
		scene.heart.particles1 = AddParticles("Particles1");
		scene.heart.particles2 = AddParticles("Particles2");
		// The prefab source is itself a scene object, so it also receives Awake, Start and Update.
		scene.heart.ParticlesPrefab = AddParticles("Particles").gameObject;
		scene.heart.deathParticlesMaterial = new Material();
		// The heart and the scene share one ScaleControl.
		scene.heart.scaleControl = scene.scaleControl = Add<ScaleControl>("Ring", null);

		GameObject gui = new GameObject("GUI");
		GUIManager guiManager = gui.AddComponent<GUIManager>();
		GamePlayPanel gamePlay = guiManager.gamePlayPanel = scene.gamePlayPanel = gui.AddComponent<GamePlayPanel>();
		PausePanel pause = guiManager.pausePanel = scene.pausePanel = gui.AddComponent<PausePanel>();
		gamePlay.PauseButton = new GameObject("PauseButton");
		gamePlay.PauseBackground = Add<UISprite>("PauseBackground", gui);
		gamePlay.HealthLabel = AddLabel<HealthLabel>("Health", gui);
		// The component's text field points back at the UILabel on its own object.
		gamePlay.HealthLabel.GetComponent<HealthLabel>().text = gamePlay.HealthLabel;
		gamePlay.ScoreLabel = AddLabel<ScoreLabel>("Score", gui);
		gamePlay.ScoreLabel.GetComponent<ScoreLabel>().text = gamePlay.ScoreLabel;
		gamePlay.InRowLabel = AddLabel<InRowLabel>("InRow", gui);
		gamePlay.InRowLabel.GetComponent<InRowLabel>().text = gamePlay.InRowLabel;
		gamePlay.HeartIcon = Add<UISprite>("HeartIcon", gui);
		gamePlay.InRowIcon = Add<UISprite>("InRowIcon", gui);
		gamePlay.ProgressBar = new GameObject("ProgressBar");
		// Send checks only each object's own activeSelf, so the Foreground and Background children
		// below still receive messages.
		gamePlay.ProgressBar.SetActive(false);
		gamePlay.ProgressBarForeground = Add<UISprite>("Foreground", gamePlay.ProgressBar);
		gamePlay.ProgressBarBackground = Add<UISprite>("Background", gamePlay.ProgressBar);
		scene.eventsSlider = Add<UISlider>("EventsBar", gui);
		scene.eventsSlider.gameObject.AddComponent<GameEventsBar>().slider = scene.eventsSlider;
		gamePlay.polygonsPanel = Add<PolygonsPanel>("PolygonsPanel", gui);
		gamePlay.polygonsPanel.Hearts = new UISprite[3];
		for(int i = 0; i < gamePlay.polygonsPanel.Hearts.Length; i++)
		{
			gamePlay.polygonsPanel.Hearts[i] = Add<UISprite>("HeartIcon" + i, gamePlay.polygonsPanel.gameObject);
		}

		pause.root = gui.AddComponent<UIRoot>();
		pause.PausePanelObject = new GameObject("PausePanel");
		pause.PauseBottomObject = new GameObject("PauseBottom");
		pause.Blackout = new GameObject("Blackout");
		pause.Blackout.SetActive(false);
		pause.Background = Add<UISprite>("PauseBackground", pause.PausePanelObject);
		pause.PauseObject = new GameObject("Pause");
		pause.PauseButtonObject = new GameObject("PauseButton");
		pause.ResumeButtonObject = new GameObject("ResumeButton");
		pause.particles = AddParticles("PauseParticles");
		scene.soundLabel = AddLabel<SoundLabel>("Sound", pause.PausePanelObject);
		scene.soundLabel.GetComponent<SoundLabel>().label = scene.soundLabel;
		scene.musicLabel = AddLabel<MusicLabel>("Music", pause.PausePanelObject);
		scene.musicLabel.GetComponent<MusicLabel>().label = scene.musicLabel;

		// Every Awake runs before any Start, so instances stored in Awake are set by the time
		// Start uses them.
		Send("Awake");
		Send("Start");
		// The game starts with three health out of three, no score, a target of 10 and three in a
		// row.
		GameManager.Health = GameManager.MaxHealth = 3;
		GameManager.Score = GameManager.InRowCount = GameManager.EventsScore = 0;
		GameManager.MaxScore = 10;
		GameManager.InRowTarget = 3;
		LevelManager.CurrentLevel = 0;
		LevelManager.Finished = false;
		LevelManager.TargetHearts = 2;
		PolygonManager.CurrentHeartId = 0;
		PolygonManager.UnlockedPolygons = 1;
		ColorsManager.UnlockedColors = 3;
		ProjectManager.CurrentGameState = GameStates.GamePlay;
		GameManager.Started = true;
		GUIManager.Show_GamePlayPanel();
		return scene;
	}

	// Sends the message to every active object, as Unity and NGUI's buttons do; tells whether any took it.
	public static bool Send(string message)
	{
		bool received = false;
		// The snapshot lets a message create objects, as Instantiate does, without changing the
		// list being enumerated.
		foreach(GameObject gameObject in GameObject.all.ToArray())
		{
			// Inactive objects are skipped, and |= lets every object receive the message even
			// after one has taken it.
			received |= gameObject.activeSelf && gameObject.SendMessage(message);
		}
		return received;
	}

	// Runs frames; the keys pressed are down in the first one.
	public static void Frames(int count)
	{
		Time.deltaTime = FRAME_TIME;
		for(int i = 0; i < count; i++)
		{
			Send("Update");
			// Clearing after the first pass makes GetKeyDown true for that frame only.
			Input.keysDown.Clear();
		}
	}

	public string Status()
	{
		Color color = heart.polygon.renderer.material.color;
		// The last field shows the opened URL if one was ever opened, otherwise the last evaluated
		// script.
		return string.Format("{0} | heart {1} scale {2:0.00} colour {3:0.00} {4:0.00} {5:0.00} | health {6} score {7} in row {8} | events {9:0.00} | {10}, {11} | level {12} | page {13}",
			ProjectManager.CurrentGameState, heart.currentState, heart.transform.localScale.x, color.r, color.g, color.b,
			gamePlayPanel.HealthLabel.text, gamePlayPanel.ScoreLabel.text, gamePlayPanel.InRowLabel.text, eventsSlider.sliderValue,
			soundLabel.text, musicLabel.text, Application.loadedLevel, Application.openedURL ?? Application.evaluatedScript);
	}

	private static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject gameObject = new GameObject(name);
		if(parent != null)
		{
			gameObject.transform.SetParent(parent.transform);
		}
		return gameObject.AddComponent<T>();
	}

	private static UILabel AddLabel<T>(string name, GameObject parent) where T : Component, new()
	{
		// The T component sits on the same object as the label, but the label is what is returned.
		UILabel label = Add<UILabel>(name, parent);
		label.gameObject.AddComponent<T>();
		return label;
	}

	private static ParticleSystem AddParticles(string name)
	{
		ParticleSystem particles = Add<ParticleSystem>(name, null);
		particles.gameObject.AddComponent<Renderer>().material = new Material();
		return particles;
	}

	// A heart shape: its points on a circle, joined in an order of the shape's, named as the heart's own points are.
	private static Polygon AddPolygon(string name, int shape, GameObject parent)
	{
		Polygon polygon = Add<Polygon>(name, parent);
		polygon.objects = new PolygonPoint[POINTS];
		for(int i = 0; i < POINTS; i++)
		{
			// With four points, shape 0 puts them at 0, 90, 180 and 270 degrees on radius 1, and
			// shape 1 turns them by 45 degrees on radius 1.5.
			float angle = (i + shape * 0.5f) * MathF.PI * 2f / POINTS;
			polygon.objects[i] = Add<PolygonPoint>("Point" + i, polygon.gameObject);
			polygon.objects[i].transform.localPosition = new Vector3(MathF.Cos(angle), MathF.Sin(angle), 0f) * (1f + shape * 0.5f);
		}
		for(int i = 0; i < POINTS; i++)
		{
			// Shape 0 joins the points 0→1→2→3→0, and shape 1 joins 0→2, 1→3, 2→0 and 3→1.
			polygon.objects[i].Target = polygon.objects[(i + 1 + shape) % POINTS];
		}
		return polygon;
	}
}
