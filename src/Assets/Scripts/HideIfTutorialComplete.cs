/*
 * Deactivates its GameObject once the save data reports tutorial tutorialLevelNum as complete,
 * checking at start and then every frame. Level numbers are one-based, so level 1 maps to save
 * index 0; zero or a negative number disables the check.
 */
using UnityEngine;

public class HideIfTutorialComplete : MonoBehaviour
{
    public int tutorialLevelNum;

    // Use this for initialization
    void Start ()
    {
        if( tutorialLevelNum <=0 )
        {
            Debug.LogWarning("Invalid tutorial level number, ignoring.");
        }
        else if( SaveGameSystem.GetInstance().IsTutorialComplete(tutorialLevelNum-1) )
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if( tutorialLevelNum >=1 && SaveGameSystem.GetInstance().IsTutorialComplete(tutorialLevelNum-1) )
        {
            gameObject.SetActive(false);
        }
	}
}
