/*
 * Each physics step, it eases toward facing the target, using the target's position at its own
 * height so that only yaw changes.
 */
using UnityEngine;

public class FollowOrientation : MonoBehaviour {
	public Transform toFollow;

	void FixedUpdate () {
		Vector3 direction = toFollow.position;
	  direction.y = this.transform.position.y;

		Quaternion newRotation = Quaternion.LookRotation(direction - this.transform.position);
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, newRotation, 2.0f * Time.deltaTime);
	}
}
