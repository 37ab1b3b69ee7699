/*
 * Activates its GameObject on Start and deactivates it when its public Destroy method is called.
 */
using System;
using UnityEngine;

[Serializable]
public class MiniCameraScript : MonoBehaviour
{
	public MiniCameraScript()
	{
	}

	public virtual void Start() {
		gameObject.SetActive(true);
	}

	public virtual void Update()
	{
	}

	public virtual void Destroy() {
		gameObject.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
