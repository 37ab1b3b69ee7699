/*
 * Moves the player's MyCar statics on by one checkpoint when its car enters the expected one,
 * counting a lap at checkpoint 0 and stopping the car after the saved lap count.
 */
using System;
using UnityEngine;

[Serializable]
public class checkPoints : MonoBehaviour
{
	[System.NonSerialized]
	public static bool collide = false;

	[System.NonSerialized]
	public static Transform playerTransform;

	public virtual void Start()
	{
		collide = false;
		playerTransform = null;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		MyCar car = (MyCar)other.GetComponent(typeof(MyCar));
		if (car == null)
		{
			return;
		}
		// Only the checkpoint that the car must take next counts; checkpoint 0 is the start and
		// finish line.
		collide = car.checkPointArray[MyCar.currentCheckpoint] == transform;
		if (!collide)
		{
			return;
		}
		playerTransform = transform;
		MyCar.carPosition = MyCar.currentCheckpoint;
		MyCar.carPositionIndicator++;
		MyCar.currentCheckpoint = (MyCar.currentCheckpoint + 1) % car.checkPointArray.Length;
		if (MyCar.carPosition == 0)
		{
			MyCar.currentLap++;
			// With NumberofLap 3, currentLap 1 to 3 updates the shown lap, 4 stops the car, and
			// higher values do nothing.
			if (MyCar.currentLap <= PlayerPrefs.GetInt("NumberofLap"))
			{
				car.UpDateLap(MyCar.currentLap);
			}
			else if (MyCar.currentLap == PlayerPrefs.GetInt("NumberofLap") + 1)
			{
				car.StartCoroutine(car.StopCar());
			}
		}
	}
}
