/*
 * Keeps the music and sound switches in PlayerPrefs as 1 or 0, reading them anew on every call,
 * and tracks the one AudioSource last given to PlayMusic. Turning music off or on stops or plays
 * that source, and sounds play as clips at a point only while sounds are on.
 */
using UnityEngine;

/// <summary>
/// Music and sound switches, kept in PlayerPrefs (on by default), and the one music source playing.
/// </summary>
public static class AudioController {

	static AudioSource music;

	public static bool IsMusicEnabled ()
	{
		return PlayerPrefs.GetInt ("music", 1) == 1;
	}

	public static bool IsSoundsEnabled ()
	{
		return PlayerPrefs.GetInt ("sounds", 1) == 1;
	}

	public static void EnableMusic (bool value)
	{
		PlayerPrefs.SetInt ("music", value ? 1 : 0);
		if (music) {
			if (value)
				music.Play ();
			else
				music.Stop ();
		}
	}

	public static void EnableSounds (bool value)
	{
		PlayerPrefs.SetInt ("sounds", value ? 1 : 0);
	}

	public static void PlayMusic (AudioSource source, AudioClip clip, bool loop)
	{
		// A different source stops the old one, while the same source is kept.
		if (music && music != source)
			music.Stop ();
		music = source;
		source.clip = clip;
		source.loop = loop;
		if (IsMusicEnabled () && !source.isPlaying)
			source.Play ();
	}

	public static void StopMusic (AudioSource source)
	{
		// The source stays the tracked one, so a later EnableMusic(true) plays it again.
		source.Stop ();
	}

	public static void PlaySound (AudioClip clip)
	{
		PlaySound (clip, Vector3.zero);
	}

	public static void PlaySound (AudioClip clip, Vector3 position)
	{
		if (IsSoundsEnabled ())
			AudioSource.PlayClipAtPoint (clip, position);
	}
}
