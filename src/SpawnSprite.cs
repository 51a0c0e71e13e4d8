using UnityEngine;

public class SpawnSprite : MonoBehaviour {
	
	// So we can ensure we don't create lots of them if the ball bounces on them etc
	private bool spriteAlreadySpawned = false;
	
	public Transform spawnedSprite = null;
	
	/// <summary>
	/// The ray is cast along world +Z from the ball. The sprite is then placed 0.2 units back
	/// toward -Z so it sits in front of the surface.
	/// </summary>
	private Vector3 raycastDirection = new Vector3(0, 0, 1);
	
	private Vector3 spriteOffset = new Vector3(0, 0, -0.2f);
	
	public bool isFlagSprite = true;
	
	// Use this for initialization
	void Start () {
		spriteAlreadySpawned = false;
		
		if ( spawnedSprite == null )
		{
			Debug.LogError("No Sprite provided to instantiate on SpawnSprite");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Already spawned?
		if ( spriteAlreadySpawned )
		{
			return;
		}
		
		if (other.GetComponent<Ball>()==null)
		{
			// Not the ball, so ignore
			return;
		}
		
		// Marked before the prefab check and the raycast, so a missing prefab or a missed ray
		// still uses up this trigger.
		spriteAlreadySpawned = true;
		
		if ( !spawnedSprite )
		{
			return;
		}
		
		RaycastHit hit;
		
		if (Physics.Raycast(other.transform.position, raycastDirection, out hit))
		{

			Object spawnedObj = Instantiate(spawnedSprite, hit.point + spriteOffset, Quaternion.identity);

			// Resize only if a flag!
			if ( isFlagSprite )
			{
				// Instantiating a Transform prefab returns the clone's Transform, which is what
				// makes this cast succeed.
				Transform spawnedTransform = spawnedObj as Transform;
				
				if ( spawnedTransform != null )
				{
					// make it look better and stand clear of the floor a bit more
					spawnedTransform.transform.localScale = new Vector3(1, 1.3f, 1);
					
					if ( GameSession.GetInstance() != null )
					{
						if ( spawnedTransform.gameObject.GetComponent<SpriteRenderer>() != null )
						{
							// Flags take the sprite of the player's chosen country.
							spawnedTransform.gameObject.GetComponent<SpriteRenderer>().sprite = GameSession.GetInstance().GetSpriteForCountry(GameSession.GetInstance().GetPlayerCountry());
						}
					}
				}
			}
		}
	}
}
