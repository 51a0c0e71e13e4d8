using UnityEngine;

/// <summary>
/// Shrinks the chosen axes from their starting scale toward MinScale as the level time runs out.
/// </summary>
public class ScaleByRemainingTime : MonoBehaviour {
	
	private Vector3 originalScale = new Vector3(1, 1, 1);
	
	public bool ScaleX = false;
	public bool ScaleY = false;
	public bool ScaleZ = false;
	
	// Max Time is not a clamp, just an endpoint for calculation
	public float MaxTime = 90;
	
	private Vector3 scaleVector = new Vector3(1,1,1);
	
	// 0.001f = minimum scale without breaking things
	public float MinScale = 0.001f;

	// Use this for initialization
	void Start () {
		originalScale = this.gameObject.transform.localScale;
		scaleVector = originalScale;
	
		// Sanity check
		if (MinScale < 0.001f)
		{
			MinScale = 0.001f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (LevelSession.GetInstance() == null)
		{
			return;
		}
		
		// With MaxTime 90 and timeLeft 45 the factor is 0.5, giving a scale of about 0.5005. Any
		// time at or above MaxTime gives full size.
		float fScale = Mathf.Lerp (MinScale, 1.0f, Mathf.Clamp01(LevelSession.GetInstance().timeLeft / MaxTime));
		
		if (ScaleX)
		{
			// Can't have a zero scale, or we divide by 0 and get NaN
			scaleVector.x = Mathf.Max(originalScale.x * fScale, 0.0001f);
		}
		if (ScaleY)
		{
			// Can't have a zero scale, or we divide by 0 and get NaN
			scaleVector.y = Mathf.Max(originalScale.y * fScale, 0.0001f);		
		}
		if (ScaleZ)
		{
			// Can't have a zero scale, or we divide by 0 and get NaN
			scaleVector.z = Mathf.Max(originalScale.z * fScale, 0.0001f);		
		}
		
		// Axes that are not flagged keep their starting value.
		this.gameObject.transform.localScale = scaleVector;
	}
}
