using System;

[Serializable]
public class FXSound : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip menuButton_Sound;
	public UnityEngine.AudioClip setCar_Sound;
	public UnityEngine.AudioClip select_Sound;
	public UnityEngine.AudioClip settings_Sound;
	public UnityEngine.AudioClip race_Sound;
	private UnityEngine.AudioSource fxSound;

	public virtual void Start()
	{
		// One source on the sound object plays each click once; Music reads the same saved volume
		// for the engine and skid sounds.
		this.fxSound = (UnityEngine.AudioSource)this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		this.fxSound.loop = false;
		if (UnityEngine.PlayerPrefs.HasKey("fxSoundVolume"))
		{
			this.fxSound.volume = UnityEngine.PlayerPrefs.GetFloat("fxSoundVolume");
		}
		else
		{
			this.fxSound.volume = 1.00f;
		}
	}

	public virtual void buttonPressed_Menu()
	{
		this.playFX(this.menuButton_Sound);
	}

	public virtual void buttonPressed_SetCar()
	{
		this.playFX(this.setCar_Sound);
	}

	public virtual void buttonPressed_Select()
	{
		this.playFX(this.select_Sound);
	}

	public virtual void buttonPressed_Settings()
	{
		this.playFX(this.settings_Sound);
	}

	public virtual void buttonPressed_Race()
	{
		this.playFX(this.race_Sound);
	}

	public virtual void playFX(UnityEngine.AudioClip clip)
	{
		this.fxSound.clip = clip;
		this.fxSound.Play();
	}

	// Ten steps of 0.1 between 0 and 1, the same ten steps as the effects bar on the settings screen.
	public virtual void VolumeUp_FX()
	{
		this.saveVolume(this.fxSound.volume + 0.1f);
	}

	public virtual void VolumeDown_FX()
	{
		this.saveVolume(this.fxSound.volume - 0.1f);
	}

	public virtual void saveVolume(float volume)
	{
		this.fxSound.volume = UnityEngine.Mathf.Round(volume * 10) / 10;
		UnityEngine.PlayerPrefs.SetFloat("fxSoundVolume", this.fxSound.volume);
	}
}
