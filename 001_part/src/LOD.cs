/*
 * In Awake, adds a trigger cube of side distance around the object. The MeshRenderer is turned on
 * when any collider enters the cube and off when any collider leaves it.
 */
using UnityEngine;

public class LOD : MonoBehaviour
{
	BoxCollider _collider;
	public float distance = 50f;
	void Awake()
	{
		_collider = this.gameObject.AddComponent<BoxCollider> ();
		Debug.Log("l");
		// distance is read only here, so changing it after Awake does not resize the box.
		_collider.size = new Vector3(distance, distance, distance);
		_collider.isTrigger = true;
	}
	void OnTriggerEnter(Collider _collider)
	{
		GetComponent<MeshRenderer> ().enabled = true;
	}
	void OnTriggerExit(Collider _collider)
	{
		GetComponent<MeshRenderer> ().enabled = false;
	}
}
