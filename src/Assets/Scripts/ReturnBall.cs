/*
 * Sends any Ball entering this trigger back through its ReturnBall method.
 */
using UnityEngine;

public class ReturnBall : MonoBehaviour {

	void OnTriggerEnter (Collider other)
	{
		Ball ball = other.GetComponent<Ball> ();
		if(ball) {
			ball.ReturnBall();
		}
		
	}//OnTriggerEnter()

}//class ReturnBall
