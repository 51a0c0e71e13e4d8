/*
 * Plays a circle animation when drawCircle is switched on, then arms its box trigger so that a
 * Ball entering it plays a tick animation once. The collider starts off and is switched off again
 * after the tick.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Animator))]
public class TriggerCircleTick : MonoBehaviour 
{
	public bool drawCircle = false;
	private bool previousdrawCircle = false;
	
	private Animator myAnimator;
	private BoxCollider myCollider;
	
	// Use this for initialization
	void Start () 
	{
		myAnimator = GetComponent<Animator>();
		if(null == myAnimator)
		{
			Debug.LogError("No Animator object on TriggerCircleTick object");
		}
		
		myCollider = GetComponent<BoxCollider>();
		if(null == myCollider)
		{
			Debug.LogError("No BoxCollider object on TriggerCircleTick object");
		}
		else
		{
			myCollider.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Acts only on a change: false to true draws the circle and arms the trigger, while true
		// to false is only recorded and leaves the collider as it is.
		if(drawCircle != previousdrawCircle)
		{
			if(drawCircle)
			{
				DrawCircle();
				if(null != myCollider)
				{
					myCollider.enabled = true;
				}
			}
			
			previousdrawCircle = drawCircle;
		}
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if(null == other.GetComponent<Ball>())
		{
			return;
		}
		
		if(null != myAnimator)
		{
			myAnimator.SetTrigger ("Tick");
		}
		
		if(null != myCollider)
		{
			myCollider.enabled = false;
		}
	}
	
	public void DrawCircle()
	{
		if(null != myAnimator)
		{
			myAnimator.SetTrigger ("Circle");
		}
	}
}
