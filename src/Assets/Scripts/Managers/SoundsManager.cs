/*
 * Plays a sound, or sets its volume, by the name of its GameObject; Play does nothing while
 * SoundOn is false.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour
{
	private static SoundsManager instance;
	
	public AudioSource[] sounds;
	
	void Awake()
	{
		instance = this;
	}
	
	public static void Play(string name)
	{
		if(ProjectManager.SoundOn)
		{
			GetSound(name).Play();
		}
	}
	
	public static void SetVolume(string name, float volume)
	{
		GetSound(name).volume = volume;
	}
	
	private static AudioSource GetSound(string name)
	{
		// Array.Find gives null when no name matches, and the caller then throws.
		return System.Array.Find(instance.sounds, sound => sound.gameObject.name == name);
	}
}
