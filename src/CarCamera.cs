using System;
using UnityEngine;

[Serializable]
public class CarCamera : MonoBehaviour
{
	[System.NonSerialized]
	public static bool gameRunning = false;

	public Transform target;

	public float distance = 6f;

	public float height = 2.5f;

	public virtual void Start()
	{
		// The race scene has started: the player's car begins its 3-2-1 countdown from here.
		gameRunning = true;
	}

	public virtual void LateUpdate()
	{
		// Follows the car from behind and above, looking the way it faces.
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.rotation = target.rotation;
	}
}
