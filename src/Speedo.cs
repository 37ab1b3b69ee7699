using System;
using UnityEngine;

[Serializable]
public class Speedo : MonoBehaviour
{
	[System.NonSerialized]
	public static bool game = false;

	public float speed;

	public Texture dialTexture;

	public Texture needleTexture;

	public virtual void Start()
	{
		game = false;
	}

	public virtual void OnGUI()
	{
		// The dial shows while the race runs; the needle bar grows with speed (m/s), up to 80.
		if (MyCar.Go && !game && !PauseController.showPauseMenu)
		{
			GUI.DrawTexture(new Rect(824f, 140f, 180f, 60f), dialTexture);
			GUI.DrawTexture(new Rect(834f, 165f, Mathf.Min(speed, 80f) * 2f, 10f), needleTexture);
		}
	}
}
