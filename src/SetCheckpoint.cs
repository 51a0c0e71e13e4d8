using UnityEngine;

/// <summary>
/// Records a respawn point the first time the ball enters this trigger.
/// </summary>
public class SetCheckpoint : MonoBehaviour
{
	public Transform checkpointPosition = null;
	
	// So we can ensure we don't create lots of them if the ball bounces on them etc
	private bool alreadySet = false;
		
	// Use this for initialization
	void Start () {
		this.alreadySet = false;
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if (alreadySet)
		{
			return;
		}
		
		if (LevelSession.GetInstance() == null)
		{
			Debug.LogWarning("No LevelSession present, skipping checkpoint");
			return;
		}
		
		Ball oBall = other.GetComponent<Ball>();
		if ( oBall == null)
		{
			// Not the ball, so ignore...
			return;
		}
		
		// Uses this object's own position when no checkpoint transform is assigned.
		if ( checkpointPosition != null )
		{
			if ( LevelSession.GetInstance() != null )
			{
				LevelSession.GetInstance().SetCheckpointPosition(checkpointPosition.position);
			}
		}
		else
		{
			if ( LevelSession.GetInstance() != null )
			{
				LevelSession.GetInstance().SetCheckpointPosition(gameObject.transform.position);
			}
		}
		
		// Set only after the ball hits with a session present, so other colliders don't use up the
		// checkpoint.
		alreadySet = true;
	}
}
