/*
 * Owns the game's looping audio. Start resets the shared pitch and adds two AudioSources to this
 * GameObject, one for background music and one for the car engine; a skid source is added the
 * first time it is needed. Other scripts drive it by method name through SendMessage, as
 * MenuScript does with Volumeset and Volumedowntozero. Volumes persist in PlayerPrefs under
 * backGroundVolume and fxSoundVolume. The engine pitch comes from the static car_SoundPitch, which
 * adjustPitch copies onto the engine source.
 */
using System;

[Serializable]
public class Music : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip backGround_Music;
	public UnityEngine.AudioClip backGround_gamePlay;
	public UnityEngine.AudioClip car_Sound;
	/// <summary>
	/// Static, so every Music instance shares one pitch value. Changing it does nothing until
	/// adjustPitch or playCarSound runs.
	/// </summary>
	[System.NonSerialized]
	public static float car_SoundPitch;
	public UnityEngine.AudioClip skidSoundClip;
	private UnityEngine.AudioSource skidSound;
	private UnityEngine.AudioSource backGround;
	private UnityEngine.AudioSource carSound_Source;

	public virtual void Start()
	{
		Music.car_SoundPitch = 0.00f;
		this.playSound();
		this.playCarSound();
	}

	// Update is called once per frame
	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
	}

	public virtual void playSound()
	{
		// The music starts silent. On a first run the 0.25 default is only stored, so playback
		// stays at 0 until Volumeset or a volume-up call runs.
		this.backGround = (UnityEngine.AudioSource)this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		this.backGround.loop = true;
		this.backGround.clip = this.backGround_Music;
		this.backGround.volume = 0.00f;
		this.backGround.Play();
		if (UnityEngine.PlayerPrefs.HasKey("backGroundVolume"))
		{
			this.backGround.volume = UnityEngine.PlayerPrefs.GetFloat("backGroundVolume");
		}
		else
		{
			UnityEngine.PlayerPrefs.SetFloat("backGroundVolume", 0.25f);
		}
	}

	public virtual void VolumeUp_Music()
	{
		UnityEngine.PlayerPrefs.SetInt("Music_pref", 1);
		// Steps up by 0.025 until the volume reaches 0.25, for example 0.2 → 0.225 → 0.25, and
		// then stops. Each change is saved.
		if (this.backGround.volume >= 0.25f)
		{
		}
		else
		{
			this.backGround.volume = this.backGround.volume + 0.025f;
			UnityEngine.PlayerPrefs.SetFloat("backGroundVolume", this.backGround.volume);
		}
	}

	public virtual void VolumeDown_Music()
	{
		// Steps down by 0.025 per call and saves the result. Music_pref records which direction
		// was pressed last.
		UnityEngine.PlayerPrefs.SetInt("Music_pref", 0);
		if (this.backGround.volume < 0)
		{
		}
		else
		{
			this.backGround.volume = this.backGround.volume - 0.025f;
			UnityEngine.PlayerPrefs.SetFloat("backGroundVolume", this.backGround.volume);
		}
	}

	public virtual void Volumedowntozero()
	{
		this.backGround.volume = 0.00f;
	}

	public virtual void Volumeset()
	{
		// GetFloat returns 0 for a missing key, so calling this before playSound has stored a
		// default gives silence.
		this.backGround.volume = UnityEngine.PlayerPrefs.GetFloat("backGroundVolume");
	}

	public virtual void gamePlaySound()
	{
		this.backGround.clip = this.backGround_gamePlay;
		this.backGround.Play();
	}

	public virtual void menuSound()
	{
		this.backGround.clip = this.backGround_Music;
		this.backGround.Play();
	}

	public virtual void playCarSound()
	{
		this.carSound_Source = (UnityEngine.AudioSource)this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		UnityEngine.MonoBehaviour.print("sendmessage work");
		this.carSound_Source.loop = true;
		this.carSound_Source.clip = this.car_Sound;
		this.carSound_Source.volume = 1.00f;
		this.carSound_Source.Play();
		// Pitch is set after Play, from the static value that Start has just set to 0.
		this.carSound_Source.pitch = Music.car_SoundPitch;
		this.addCarSoundVolume();
	}

	public virtual void adjustPitch()
	{
		this.carSound_Source.pitch = Music.car_SoundPitch;
	}

	public virtual void adjustVolume()
	{
		this.carSound_Source.volume = 0.00f;
	}

	public virtual void adjustCarFX()
	{
		this.addCarSoundVolume();
	}

	public virtual void addCarSoundVolume()
	{
		// A missing fxSoundVolume key means full volume, 1.
		if (UnityEngine.PlayerPrefs.HasKey("fxSoundVolume"))
		{
			this.carSound_Source.volume = UnityEngine.PlayerPrefs.GetFloat("fxSoundVolume");
		}
		else
		{
			this.carSound_Source.volume = 1.00f;
		}
	}

	public virtual void playSkiddingSound()
	{
		// The skid source is added on the first skid and played again on each later one.
		if (this.skidSound == null)
		{
			this.skidSound = (UnityEngine.AudioSource)this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		}
		this.skidSound.clip = this.skidSoundClip;
		this.skidSound.volume = 0.05f;
		this.skidSound.pitch = 0.65f;
		this.skidSound.Play();
		if (UnityEngine.PlayerPrefs.HasKey("fxSoundVolume"))
		{
			// Caps the skid volume at 0.05: a stored 0.03 is used as is, while 0.8 becomes 0.05.
			if (UnityEngine.PlayerPrefs.GetFloat("fxSoundVolume") >= 0.05f)
			{
				this.skidSound.volume = 0.05f;
			}
			else
			{
				this.skidSound.volume = UnityEngine.PlayerPrefs.GetFloat("fxSoundVolume");
			}
		}
		else
		{
			this.skidSound.volume = 0.05f;
		}
	}

	public virtual void Main()
	{
	}
}
