using UnityEngine;

public class TrackFloorHeight : MonoBehaviour 
{
	// world space positional locked vectors for ray traces, since these inherit
	// positions of targeted objects in editor, Z must be locked, so that it's placed
	// along the same parallel plane
	Vector3 obTraceOrigin = new Vector3(0, 0, 0);
	Vector3 obTraceDirection = new Vector3(0, -1, 0);
	RaycastHit hit = new RaycastHit();
	
	private float floorHeight;
	public Transform TraceOriginZ = null;

	private int floorHeightLayerMask;
	
	void Start()
	{
		if(TraceOriginZ == null)
		{
			Debug.LogWarning("TrackFloorHeight has no target point! Will use 'Z' = 0!");
		}
		
		floorHeight = 0.0f;
		
		floorHeightLayerMask = 1 << LayerMask.NameToLayer("FloorHeightGeometry");
	}
	
	void Update()
	{
		if(LevelSession.GetInstance() == null)
			return;
		
		obTraceOrigin.x = gameObject.transform.position.x;
		// The ray starts at y = 1000 and runs 10000 units down, so floors between y = 1000 and
		// -9000 are found.
		obTraceOrigin.y = 1000;
		
		if(TraceOriginZ != null)
		{
			obTraceOrigin.z = TraceOriginZ.transform.position.z;
		}
		else
		{
			obTraceOrigin.z = 0;
		}
		
		if(Physics.Raycast(obTraceOrigin, obTraceDirection, out hit, 10000, floorHeightLayerMask))
		{
			// On a miss the last hit height is kept and still reported; it is 0 before any hit.
			floorHeight = hit.point.y;
		}

		LevelSession.GetInstance().SetFloorHeight(floorHeight);
	}
}
