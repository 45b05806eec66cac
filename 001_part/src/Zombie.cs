using UnityEngine;

/// <summary>
/// The enemy: a kill deactivates it, so ZGenerator can pool it; a hit plays its hit animation.
/// </summary>
public class Zombie : MonoBehaviour {
	public AnimationClip hit;

	public void kill () {
		gameObject.SetActive (false);
	}
	public void hitSelf () {
		GetComponent<Animation> ().Play (hit.name);
	}
}
