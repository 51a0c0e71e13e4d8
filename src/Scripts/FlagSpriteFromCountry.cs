/*
 * Keeps this object's sprite showing the flag of the player's country, or of the opponent's when
 * opponentCountry is set, by polling GameSession every frame. It caches the last country applied
 * and only swaps the sprite when the chosen country changes.
 */
using UnityEngine;

public class FlagSpriteFromCountry : MonoBehaviour 
{
    public bool opponentCountry;
    private SpriteRenderer spriteRender;

    /// <summary>
    /// Starts at -1, so the first frame with a GameSession sets the sprite for any non-negative
    /// country.
    /// </summary>
    private int countryBeingUsed = -1;
	// Use this for initialization
	void Start () 
    {
        spriteRender = GetComponent<SpriteRenderer>();

        if( spriteRender == null )
        {
            Debug.LogError("No SpriteRenderer found on FlagSpriteFromCountry object" );
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if( spriteRender == null)
        {
            return;
        }

        if( GameSession.GetInstance() == null )
        {
            return;
        }

        int iCurrentCountry = opponentCountry ? GameSession.GetInstance().GetOpponentCountry() : GameSession.GetInstance().GetPlayerCountry();

        if( countryBeingUsed != iCurrentCountry )
        {
            spriteRender.sprite = GameSession.GetInstance().GetSpriteForCountry(iCurrentCountry);
            countryBeingUsed = iCurrentCountry;
        }
	}
}
