using UnityEngine;

/// <summary>
/// Plays the effects, the music and the crowd ambiance of a scene. soundsVolume and musicVolume
/// (1 or 0, from the sound and music settings) scale every level asked for, also what is playing.
/// Its three sources are its own.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioClip beepSound, topSound, levelUpSound, surpriseSound, panoSound, flashSound, fileSound, direkSound, bonusSound, shotSound, coinSound, musicSound, ambianceSound;
	public AudioClip[] wallSounds;
	AudioSource effects, music, ambiance;

	float sounds = 1, musicOn = 1, musicLevel = 1, ambianceLevel = 1;

	public float soundsVolume
	{
		get { return sounds; }
		set { sounds = value; ambiance.volume = ambianceLevel * value; }
	}

	public float musicVolume
	{
		get { return musicOn; }
		set { musicOn = value; music.volume = musicLevel * value; }
	}

	void Awake()
	{
		effects = gameObject.AddComponent<AudioSource>();
		music = gameObject.AddComponent<AudioSource>();
		ambiance = gameObject.AddComponent<AudioSource>();
		music.clip = musicSound;
		ambiance.clip = ambianceSound;
		music.loop = ambiance.loop = true;
		soundsVolume = UserPrefs.GetInt("SoundOn", 1);
		musicVolume = UserPrefs.GetInt("MusicOn", 1);
	}

	public void PlayOneShot(AudioClip clip, float volume = 1)
	{
		effects.PlayOneShot(clip, volume * sounds);
	}

	public void PlayCoinSound(float volume)
	{
		PlayOneShot(coinSound, volume);
	}

	public void PlayMusic(float volume)
	{
		musicLevel = volume;
		Play(music, volume * musicOn);
	}

	public void PlayAmbiance(float volume)
	{
		ambianceLevel = volume;
		Play(ambiance, volume * sounds);
	}

	void Play(AudioSource source, float volume)
	{
		source.volume = volume;
		if (!source.isPlaying)
			source.Play();
	}
}
