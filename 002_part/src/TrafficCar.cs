/*
 * Moves a traffic car forward while steering toward Target, slowing for obstacles ahead and
 * sounding its horn. A hit from the player switches it into crash mode, in which its rigidbody
 * responds to physics, for CrashTimer seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficCar : MonoBehaviour
{
	public Vector3 Target;

	public float MaxSpeed;

	public float Speed;

	public bool Crash;

	public float CrashTimer = 5f;

	public float timer;

	public AudioSource Horn;

	public virtual void Start()
	{
		Crash = true;
		// Target is used as a direction, not a point: LookRotation treats it as a forward vector
		// fixed at start.
		Target = transform.forward * 150f;
		Crash = false;
	}

	public virtual void FixedUpdate()
	{
		Quaternion b = Quaternion.LookRotation(Target);
		// At a Speed of 70 the car moves 0.1 units per physics step.
		transform.position = transform.position + transform.forward * Speed / 700f;
		// Kinematic while driving; in a crash the rigidbody is driven by physics.
		GetComponent<Rigidbody>().isKinematic = !Crash;
		if (!Crash)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, b, 0.02f);
			timer = 0;
			// The horn ray reaches 5 units, further than the 2.3-unit braking ray, so the horn
			// starts before braking does.
			if (Physics.Raycast(transform.position + transform.forward * 0.3f, transform.forward, 5f))
			{
				if (!Horn.isPlaying)
				{
					Horn.Play();
				}
			}
			else
			{
				Horn.Stop();
			}
			if (!Physics.Raycast(transform.position + transform.forward * 0.5f, transform.forward, 2.3f))
			{
				Speed = Mathf.Lerp(Speed, MaxSpeed, 0.01f);
			}
			else
			{
				Speed = Mathf.Lerp(Speed, 0f, 0.06f);
			}
		}
		else
		{
			Speed = Mathf.Lerp(Speed, 0f, 0.06f);
			// timer is reset to 0 on every non-crash step, so each crash lasts CrashTimer seconds
			// from its start.
			if (!(timer >= CrashTimer))
			{
				timer += Time.deltaTime;
			}
			else
			{
				Crash = false;
			}
		}
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			Crash = true;
		}
		if (other.gameObject.tag == "TrafficCar")
		{
			// Two traffic cars that touch each destroy themselves.
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
