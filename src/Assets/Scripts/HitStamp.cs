/*
 * Swaps this object's sprite to spriteToApply the first time a Ball enters its trigger, and the
 * new sprite stays for the rest of the object's life. It awards no score.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class HitStamp : MonoBehaviour 
{
    public Sprite spriteToApply;
    private SpriteRenderer spriteRenderer;
    private bool alreadyCollided;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        if( spriteRenderer == null )
        {
            Debug.LogError("No SpriteRenderer component on HitStamp class. Will do nothing.");
        }

        if( spriteToApply == null )
        {
            Debug.LogError("No Sprite applied to apply to this HitStamp");
        }

        alreadyCollided = false;
    }
    
    void OnTriggerEnter( Collider other )
    {
        if( alreadyCollided )
        {
            return;
        }

        if( other.GetComponent<Ball>() == null )
        {
            return;
        }

        // Latched even when the swap cannot happen because a reference is missing, so a later Ball
        // entry never retries.
        alreadyCollided = true;

        if(spriteRenderer != null && spriteToApply != null )
        {
            spriteRenderer.sprite = spriteToApply;
        }
    }
}
