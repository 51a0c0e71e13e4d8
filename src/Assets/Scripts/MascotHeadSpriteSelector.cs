/*
 * At start, swaps this object's sprite for the mascot head GameSession gives for the current
 * opponent country; without a SpriteRenderer or GameSession the sprite is left unchanged.
 */
using UnityEngine;

public class MascotHeadSpriteSelector : MonoBehaviour {
	
	void Start () {
		SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
		if(sprite == null) {
			Debug.LogWarning("No SpriteRenderer found, will do nothing.");
			return;
		}
		
		if(GameSession.GetInstance() != null) {
			sprite.sprite = GameSession.GetInstance().GetMascotHeadSpriteForCountry( GameSession.GetInstance().GetOpponentCountry() );
		}
	}//Start()
	
}//class MascotHeadSpriteSelector
