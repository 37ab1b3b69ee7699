using System;
using UnityEngine;

[Serializable]
public class PauseController : MonoBehaviour
{
	[System.NonSerialized]
	public static bool showPauseMenu = false;

	public GUISkin pauseMenuSkin;

	public virtual void Start()
	{
		showPauseMenu = false;
		Time.timeScale = 1f;
		AudioListener.pause = false;
	}

	public virtual void OnGUI()
	{
		if (showPauseMenu)
		{
			// The game stands still while the menu shows; RESUME goes on from where it stopped.
			Time.timeScale = 0f;
			AudioListener.pause = true;
			MyCar.gamePause = true;
			GUI.skin = pauseMenuSkin;
			GUI.Box(new Rect(312f, 234f, 400f, 300f), "PAUSED");
			if (GUI.Button(new Rect(412f, 354f, 200f, 80f), "RESUME"))
			{
				showPauseMenu = false;
				Time.timeScale = 1f;
				AudioListener.pause = false;
				MyCar.gamePause = false;
			}
		}
	}
}
