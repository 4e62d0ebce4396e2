using UnityEngine;

/// <summary>
/// Plays the clips it holds by name, only while sound is switched on.
/// </summary>
public class SoundManager : SingletonForScripts<SoundManager>
{
	public AudioSource Source;
	public AudioClip[] GameEffects;
	public AudioClip[] AnimalSounds;

	public void playGameEffectSound(string clipName)
	{
		Play(GameEffects, clipName);
	}

	public void playAnimalSound(string clipName)
	{
		Play(AnimalSounds, clipName);
	}

	void Play(AudioClip[] clips, string clipName)
	{
		AudioClip clip = System.Array.Find(clips, c => c.name == clipName);
		if (UserPrefs.isSound && clip != null)
		{
			Source.PlayOneShot(clip);
		}
	}
}
