/*
 * Switches drift handling on the Car component of the object tagged Player, which is looked up
 * again every physics step so that a newly spawned car is picked up.
 */
using System;
using UnityEngine;

[Serializable]
public class PhysicsChanger : MonoBehaviour
{
	public GameObject Car;

	public virtual void SetDrift()
	{
		this.Car.GetComponent<Car>().Drift = true;
	}

	public virtual void SetRace()
	{
		this.Car.GetComponent<Car>().Drift = false;
	}

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		if (GameObject.FindGameObjectWithTag("Player") != null)
		{
			Car = GameObject.FindGameObjectWithTag("Player");
		}
	}
}
