/*
 * Plays audio through three sources: music toggled by SwichMusicState, one-shot sounds, and a
 * looping game clip. SoundOn gates one-shots and the start of the game sound, but not the music or
 * StopGameSound. A null clip is ignored. Awake stores the latest awoken instance in the static
 * field.
 */
using UnityEngine;

/// <summary>
/// Plays the music, one-shot sounds and a looping game sound, each while its switch is on.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	public AudioSource MusicSource;
	public AudioSource SoundSource;
	public AudioSource GameSource;
	public AudioClip ButtonSound;
	public bool MusicOn = true;
	public bool SoundOn = true;

	void Awake()
	{
		instance = this;
	}
	public void SwichMusicState()
	{
		MusicOn = !MusicOn;
		if(MusicOn)
			MusicSource.Play();
		else
			MusicSource.Stop();
	}
	public void SwichSoundState()
	{
		// Turning sound off leaves a game sound that is already looping playing.
		SoundOn = !SoundOn;
	}
	public void PlayAudioClip(AudioClip clip)
	{
		if(SoundOn && clip != null)
			SoundSource.PlayOneShot(clip);
	}
	public void PlayButtonSound()
	{
		PlayAudioClip(ButtonSound);
	}
	public void PlayGameSound(AudioClip clip)
	{
		if(SoundOn && clip != null)
		{
			GameSource.clip = clip;
			GameSource.loop = true;
			GameSource.Play();
		}
	}
	public void StopGameSound()
	{
		GameSource.Stop();
	}
}
