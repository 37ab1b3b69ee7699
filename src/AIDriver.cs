using System;
using UnityEngine;

/// <summary>
/// A computer car: it waits for MyCar.Go, then drives the ring of checkpoints in order, speeding up
/// to its own topSpeed, and stops after "NumberofLap" laps. Each car class T keeps its own statics.
/// </summary>
[Serializable]
public class AIDriver<T> : MonoBehaviour where T : AIDriver<T>
{
	// 0 until the car has finished, then its race time in seconds from the start.
	[System.NonSerialized]
	public static float RaceFinishTime;

	// The checkpoint reached in the current lap.
	[System.NonSerialized]
	public static int position;

	// Checkpoints passed since the start.
	[System.NonSerialized]
	public static int carPosition;

	public Transform[] waypoints;

	public float topSpeed = 30f;

	public float acceleration = 8f;

	private float speed;

	private float startTime;

	private int nextWaypoint;

	private int lap;

	private bool started;

	private bool stopped;

	public virtual void Start()
	{
		// Statics outlive a scene reload, and REPLAY reloads the race.
		RaceFinishTime = 0f;
		position = 0;
		carPosition = 0;
	}

	public virtual void Update()
	{
		if (!MyCar.Go || stopped)
		{
			return;
		}
		if (!started)
		{
			started = true;
			startTime = Time.time;
		}
		speed = Mathf.Min(topSpeed, speed + acceleration * Time.deltaTime);
		float step = speed * Time.deltaTime;
		while (step > 0f && !stopped)
		{
			Transform target = waypoints[nextWaypoint];
			Vector3 toTarget = target.position - transform.position;
			float distance = toTarget.magnitude;
			if (distance > step)
			{
				transform.position += toTarget * (step / distance);
				break;
			}
			transform.position = target.position;
			transform.rotation = target.rotation;
			step -= distance;
			position = nextWaypoint;
			carPosition++;
			nextWaypoint = (nextWaypoint + 1) % waypoints.Length;
			// Crossing checkpoint 0 begins a lap; crossing it after the last lap finishes the race.
			if (position == 0 && ++lap > PlayerPrefs.GetInt("NumberofLap"))
			{
				RaceFinishTime = Time.time - startTime;
				stopCar();
			}
		}
	}

	public virtual void stopCar()
	{
		stopped = true;
	}
}
