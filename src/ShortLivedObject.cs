using UnityEngine;

public class ShortLivedObject : MonoBehaviour
{
    public float secondsToLive = 1;

    private float timeAlive = 0;
	// Use this for initialization
	void Start () {
		this.timeAlive = 0;
	}
	
	// Update is called once per frame
	void Update () {
		this.timeAlive += Time.deltaTime;	
		
		// Strictly greater, so a value of zero or less removes the object on its first frame.
		if ( this.timeAlive > secondsToLive )
		{
			DestroyObject(gameObject);
		}
	}
}
