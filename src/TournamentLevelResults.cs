/*
 * Each frame reads the saved best score for a 1-based tournament level and shows the matching
 * gold, silver or bronze award sprite plus the score as text. Start only checks the inspector
 * settings and keeps the thresholds ordered; Update picks the highest tier whose threshold the
 * score reaches.
 */
using UnityEngine;

public class TournamentLevelResults : MonoBehaviour {
	
	public int tournamentLevelNum;
	
	public Sprite bronzeAwardSprite = null;
	
	public Sprite silverAwardSprite = null;
	
	public Sprite goldAwardSprite = null;
	
	public SpriteRenderer awardSpriteRenderer = null;
	
	public TextMesh scoreTextMesh = null;
		
	public int silverAwardThreshold = 7;
	public int goldAwardThreshold = 10;
	
	public bool showsSprite = true;

	// Use this for initialization
	void Start () {
	
		
		// Keeps gold strictly above silver so the tier checks below stay distinct; for example,
		// silver 7 with gold 5 becomes gold 8.
		if ( goldAwardThreshold <= silverAwardThreshold )
		{
			Debug.LogWarning("Gold award threshold is below silver, setting to silver+1");
			goldAwardThreshold = silverAwardThreshold + 1;
		}
		
		if ( showsSprite )
		{
			if ( bronzeAwardSprite == null )
			{
				Debug.LogError("No bronze award sprite provided");
			}
			if ( silverAwardSprite == null )
			{
				Debug.LogError("No silver award sprite provided");
			}
			if ( goldAwardSprite == null )
			{
				Debug.LogError("No gold award sprite provided");
			}
			
			if ( awardSpriteRenderer == null )
			{
				Debug.LogError("No SpriteRenderer component to poke for award sprite");
			}
		}
		
		if ( scoreTextMesh == null )
		{
			Debug.LogWarning("No score text mesh provided, will not output to text");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// Only update status of tournament sprite if the SaveGameSystem is present...
		if ( SaveGameSystem.GetInstance() == null )
		{
			return;
		}
		int iScore = 0;
		
		// tournamentLevelNum is 1-based; an out-of-range level yields a score of 0.
		SaveGameSystem.GetInstance().GetLevelRecordInformation(tournamentLevelNum-1, out iScore);
		
		if ( awardSpriteRenderer != null )
		{
			// Checked top-down: with the defaults, a score of 10 shows gold, 8 silver, 1 bronze,
			// and 0 clears the sprite.
			if ( iScore >= goldAwardThreshold )
			{
				// Assigns only when the sprite differs, so the same sprite is not set again every
				// frame.
				if ( awardSpriteRenderer.sprite != goldAwardSprite )
				{
					awardSpriteRenderer.sprite = goldAwardSprite;
				}
			}
			else if ( iScore >= silverAwardThreshold )
			{
				if ( awardSpriteRenderer.sprite != silverAwardSprite )
				{
					awardSpriteRenderer.sprite = silverAwardSprite;
				}
			}
			else if ( iScore >= 1 )
			{
				if ( awardSpriteRenderer.sprite != bronzeAwardSprite )
				{
					awardSpriteRenderer.sprite = bronzeAwardSprite;
				}
			}
			else
			{
				if ( awardSpriteRenderer.sprite != null )
				{
					awardSpriteRenderer.sprite = null;
				}
			}
		}
		
		// Output to text mesh if present...
		if ( scoreTextMesh != null )
		{
			scoreTextMesh.text = iScore.ToString();
		}
	}
}
