/*
 * Makes its object rise 0.003 units per physics step while turning it to face the main camera, and
 * destroys it after 4 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Reply : MonoBehaviour
{
	public virtual void Start()
	{
		UnityEngine.Object.Destroy(gameObject, 4f);
	}

	public virtual void FixedUpdate()
	{
		Vector3 position = transform.position;
		position.y += 0.003f;
		transform.position = position;
		transform.LookAt(GameObject.FindGameObjectWithTag("MainCamera").transform);
	}
}
