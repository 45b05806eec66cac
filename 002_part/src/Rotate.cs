/*
 * Spins the object at speed degrees per second from a random initial offset.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
	public Vector3 speed;
	
	public virtual void Start()
	{
		transform.Rotate(speed * UnityEngine.Random.Range(0.0f, 1.0f));
	}
	
	public virtual void Update()
	{
		transform.Rotate(speed * Time.deltaTime);
	}
}
