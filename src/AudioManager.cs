using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the background song (BGS) and the sound effects (SFX) through AudioSources on its own
/// object, made on first use and kept across levels. Muted sound does not play; the mute choices
/// start from the ones saved as "MuteMusic" and "MuteSFX".
/// </summary>
public class AudioManager
{
	private static GameObject audioObject;
	private static AudioSource bgsSource;
	private static AudioSource oneShotSource;
	private static List<AudioSource> sfxSources = new List<AudioSource>();
	private static bool bgsMuted;
	private static bool sfxMuted;
	
	/// <summary>
	/// Makes the object on first use, and again if a level change or a new start took it away.
	/// </summary>
	private static void CheckAudioObject()
	{
		if (audioObject != null) return;
		
		audioObject = new GameObject("AudioManager");
		Object.DontDestroyOnLoad(audioObject);
		
		bgsSource = audioObject.AddComponent<AudioSource>();
		bgsSource.loop = true;
		oneShotSource = audioObject.AddComponent<AudioSource>();
		sfxSources.Clear();
		
		bgsMuted = PlayerPrefsSecure.GetInt("MuteMusic") == 1;
		sfxMuted = PlayerPrefsSecure.GetInt("MuteSFX") == 1;
	}
	
	/// <summary>
	/// Plays on a source of its own, so isPlaying can tell while it plays.
	/// </summary>
	public static void PlaySFX(AudioClip clip)
	{
		PlaySFX(clip, true);
	}
	
	/// <summary>
	/// With tracked, the sound plays on a source of its own and isPlaying sees it (the enemies ask
	/// isPlaying first so the same cry is not heard twice at once); without it, the sound is shot
	/// once on the shared source and may overlap itself (taps, shots, hits). A missing clip plays
	/// nothing.
	/// </summary>
	public static void PlaySFX(AudioClip clip, bool tracked)
	{
		CheckAudioObject();
		if (sfxMuted || clip == null) return;
		
		if (!tracked) {
			oneShotSource.PlayOneShot(clip);
			return;
		}
		
		AudioSource source = null;
		foreach (AudioSource s in sfxSources) {
			if (!s.isPlaying) {
				source = s;
				break;
			}
		}
		if (source == null) {
			source = audioObject.AddComponent<AudioSource>();
			sfxSources.Add(source);
		}
		source.clip = clip;
		source.Play();
	}
	
	/// <summary>
	/// Whether the clip is playing on a tracked source.
	/// </summary>
	public static bool isPlaying(AudioClip clip)
	{
		CheckAudioObject();
		foreach (AudioSource s in sfxSources) {
			if (s.clip == clip && s.isPlaying) return true;
		}
		return false;
	}
	
	/// <summary>
	/// Loops the song. The same song already playing goes on; while music is muted the song is kept
	/// for UnmuteBGS and does not play.
	/// </summary>
	public static void PlayBGS(AudioClip clip)
	{
		CheckAudioObject();
		if (bgsSource.clip == clip && bgsSource.isPlaying) return;
		
		bgsSource.clip = clip;
		if (!bgsMuted && clip != null) bgsSource.Play();
	}
	
	public static void MuteBGS()
	{
		CheckAudioObject();
		bgsMuted = true;
		bgsSource.Stop();
	}
	
	public static void UnmuteBGS()
	{
		CheckAudioObject();
		bgsMuted = false;
		if (bgsSource.clip != null && !bgsSource.isPlaying) bgsSource.Play();
	}
	
	/// <summary>
	/// Stops the effects playing now; none plays until UnmuteSFX.
	/// </summary>
	public static void MuteSFX()
	{
		CheckAudioObject();
		sfxMuted = true;
		oneShotSource.Stop();
		foreach (AudioSource s in sfxSources) {
			s.Stop();
		}
	}
	
	public static void UnmuteSFX()
	{
		CheckAudioObject();
		sfxMuted = false;
	}
}
