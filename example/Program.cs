using System;
using System.Reflection;
using UnityEngine;

// Does Unity's part: loads the scene and sets the level going, then for each line of input
// (an empty one only waits) about one second of frames and a status line.
public static class Program
{
	private const int FRAMES = 60;
	private static readonly Type[] STATE_HOLDERS = { typeof(GameManager), typeof(LevelManager), typeof(PolygonManager), typeof(ColorsManager), typeof(ProjectManager) };

	public static void Main()
	{
		Scene scene = Scene.Load();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length > 0 && !Apply(words))
			{
				Console.WriteLine("Nothing understands: " + line);
			}
			Scene.Frames(FRAMES);
			Console.WriteLine(scene.Status());
		}
	}

	// A key pressed for one frame, a static value set as the game's rules would, or a message to every object.
	private static bool Apply(string[] words)
	{
		if(words.Length == 2)
		{
			foreach(Type type in STATE_HOLDERS)
			{
				FieldInfo field = type.GetField(words[0], BindingFlags.Public | BindingFlags.Static);
				if(field != null)
				{
					field.SetValue(null, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, words[1]) : Convert.ChangeType(words[1], field.FieldType));
					return true;
				}
			}
			return false;
		}
		if(Enum.IsDefined(typeof(KeyCode), words[0]))
		{
			Input.keysDown.Add(Enum.Parse<KeyCode>(words[0]));
			return true;
		}
		return Scene.Send(words[0]);
	}
}
