using UnityEngine;

//Scaled Y texture country resolution. For stadium sticker (which should logically match jersey)
public class CountryUVOffset : MonoBehaviour {
	public float fixedVOffset = 0.0f;
	public int iOffsetToUse = 0;
	
	//tiling of the country texture atlas in U and V
	public int uTiling = 8;
	public int vTiling = 4;
	public bool useOpponentCountry = true;
	public bool useManualOverride = true;
	
	void Update () {
		if(!useManualOverride && GameSession.GetInstance() == null){
			return;
		}
		
		//overwrite with position info
		if(!useManualOverride){
			iOffsetToUse = (useOpponentCountry ? GameSession.GetInstance().GetOpponentCountry() : GameSession.GetInstance().GetPlayerCountry());
		}
		
		//always keep everything in stepping distance - never more than max countries(32)
		iOffsetToUse = Mathf.Clamp(iOffsetToUse, 0, 31);
		
		// Index 13 with 8 x 4 tiling gives column 5, u = 0.625, and row 1, v = fixedVOffset -
		// 0.25.
		float vOffset = fixedVOffset - (Mathf.Floor(iOffsetToUse / uTiling) / vTiling);
		float uOffset = (float)(iOffsetToUse % uTiling) / uTiling;	

        if (renderer && renderer.material) {
        	renderer.material.mainTextureOffset = new Vector2(uOffset, vOffset);
        }
    }
}
