/*
 * Each frame turns the object to face along its 2D velocity, keeping its last rotation while
 * stopped.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class OrientToVelocity : MonoBehaviour {

	void Update () {
		if (rigidbody2D != null && rigidbody2D.velocity != Vector2.zero)
		{
			transform.rotation = Quaternion.LookRotation(rigidbody2D.velocity, Vector3.forward);
		}
	}//Update()

}//class OrientToVelocity
