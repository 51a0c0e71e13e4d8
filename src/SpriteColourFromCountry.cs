/*
 * Tints this object's sprite once at Start with GetColourForCountry for the opponent's country,
 * passing useColourA through; without a SpriteRenderer or GameSession it leaves the colour
 * unchanged.
 */
using UnityEngine;

public class SpriteColourFromCountry : MonoBehaviour
{
	public bool useColourA = true;

    void Start()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogWarning("No SpriteRenderer found on SpriteColourFromCountry object. Will do nothing!");
            return;
        }

        // Colour by the opponent's country, if a GameSession is present
        if (GameSession.GetInstance() != null)
        {
            spriteRenderer.color = GameSession.GetInstance().GetColourForCountry(GameSession.GetInstance().GetOpponentCountry(), useColourA);
        }
    }
}
