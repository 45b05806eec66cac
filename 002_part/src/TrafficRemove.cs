/*
 * Destroys any object tagged TrafficCar that enters this trigger collider.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficRemove : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "TrafficCar")
		{
			UnityEngine.Object.Destroy(other.gameObject);
		}
	}
}
