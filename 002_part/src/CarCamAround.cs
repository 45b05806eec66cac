/*
 * Orbits the camera around target: each frame the yaw turns 30 degrees per second, height eases
 * toward 1.25, and position is smoothed toward a point 5 units from the target.
 */
using System;
using UnityEngine;

[Serializable]
public class CarCamAround : MonoBehaviour
{
	public Transform target;
	private float distance;
	private float heightDamping;
	private float rotationDamping;
	private Vector3 lastPos;
	private Vector3 currentVelocity;
	private float wantedRotationAngle;
	public float rot;
	
	public CarCamAround()
	{
		distance = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
		lastPos = Vector3.zero;
		currentVelocity = Vector3.zero;
	}
	
	public virtual void LateUpdate()
	{
		if(!target)
			return;
		Vector3 velocity = (target.position - lastPos) / Time.deltaTime;
		velocity.y = 0;
		lastPos = target.position;
		rot += Time.deltaTime;
		// Starts at -45 degrees and falls 30 degrees per second; after 2 seconds rot is 2 and the
		// angle is -105.
		wantedRotationAngle = -45 - rot * 30;
		float wantedHeight = 1.25f;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		currentRotationAngle = wantedRotationAngle;
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		Vector3 pos = target.position;
		pos -= currentRotation * Vector3.forward * distance;
		pos.y = currentHeight;
		// A lerp factor of deltaTime*10 closes about a sixth of the gap per frame at 60 fps.
		transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 10);
		Vector3 lookAtPos = target.position;
		// Zeroing y aims the camera at the ground below the target.
		lookAtPos.y = 0;
		transform.LookAt(lookAtPos);
	}
}
