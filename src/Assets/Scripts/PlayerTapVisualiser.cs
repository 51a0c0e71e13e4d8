/*
 * Keeps a sprite under the mouse pointer, 3 units in front of the main camera, flashing it to
 * spriteAlpha on any key press and then fading it while it grows back toward full scale.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]

public class PlayerTapVisualiser : MonoBehaviour
{

	SpriteRenderer spriteRenderer;
	public float spriteAlpha = 1f;
	float spriteFade = 1f;
	float fadespeed = 1f;
	Vector3 spriteLocation = new Vector3(0,0,0);


	// Use this for initialization
	void Start ()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();

		if (spriteRenderer == null)
		{
			Debug.LogError("No SpriteRenderer component on the PlayerTapVisualiser");
		}

		fadespeed = 10f;

	}//Start()


	// Update is called once per frame
	void Update ()
	{

		Vector3 mousePos = Input.mousePosition;
		// Input.mousePosition is in pixels, so dividing by screen size gives the 0 to 1 viewport
		// coordinates ViewportToWorldPoint expects; z is the distance from the camera.
		mousePos.x = mousePos.x / Screen.width;
		mousePos.y = mousePos.y / Screen.height;
		mousePos.z = 3f;
		spriteLocation = Camera.main.ViewportToWorldPoint (mousePos);
		transform.position = spriteLocation;

		if (Input.anyKeyDown)
		{
			spriteFade = spriteAlpha;
		}
		else {
			spriteFade = Mathf.Lerp(spriteFade, 0, (Time.deltaTime * fadespeed));
			// Scale is 1 minus alpha, so a flash at alpha 1 starts at zero size and swells toward
			// 1 as it fades; on the press frame the scale is left unchanged.
			transform.localScale = new Vector3(1f +(-spriteFade), 1f +(-spriteFade), 1f +(-spriteFade));
		}

		if (spriteRenderer != null)
		{
			spriteRenderer.color = new Color (1, 1, 1, spriteFade);
		}

	} //Update()

}// class PlayerTapVisualiser
