using System;
using UnityEngine;

[Serializable]
public class SkiddingScript : MonoBehaviour
{
	[System.NonSerialized]
	public static float skidAt = 12f;

	private WheelCollider wheel;

	private Music myMusic;

	private bool skidding;

	public virtual void Start()
	{
		wheel = (WheelCollider)GetComponent(typeof(WheelCollider));
		myMusic = (Music)FindObjectOfType(typeof(Music));
	}

	public virtual void Update()
	{
		WheelHit hit;
		// The skid sound starts once when the wheel's slip on the ground goes above skidAt, and
		// again only after the slip has fallen back.
		if (wheel.GetGroundHit(out hit) && Mathf.Max(Mathf.Abs(hit.forwardSlip), Mathf.Abs(hit.sidewaysSlip)) > skidAt)
		{
			if (!skidding)
			{
				skidding = true;
				myMusic.SendMessage("playSkiddingSound");
			}
		}
		else
		{
			skidding = false;
		}
	}
}
