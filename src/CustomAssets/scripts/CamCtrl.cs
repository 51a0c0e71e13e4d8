/*
 * Keeps the camera following the target with SmoothDamp, steering so the target sits at the
 * viewport centre while scaling height above the floor.
 */
using UnityEngine;

public class CamCtrl : MonoBehaviour {
	public Transform target;
	public float dampTime = 0.3f;		// Damping speed
	public float yOffset = 2;			// Offset y
	public float yMultiply = 0.5f;		// Y ignored maxHeight
	private Vector3 velocity = Vector3.zero;
	
	void Update() {
		if(target) {
			Vector3 point = camera.WorldToViewportPoint(target.position);
			// Taking the centre at the target's own depth makes delta the shift that centres the
			// target.
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
			Vector3 destination = transform.position + delta;

			float floorHeight = 0f;
			if(LevelSession.GetInstance() != null){
				floorHeight = LevelSession.GetInstance().GetFloorHeight();
			}
			
			// Example: floor 0, yOffset 2, yMultiply 0.5 and destination.y 10 give 7.
			destination.y = floorHeight + yOffset + ((destination.y - floorHeight) * yMultiply);
			
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
}
