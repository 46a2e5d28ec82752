/*
 * Enables the background sprite in Awake only when Game_Information.gameType is "Mini"; any other
 * value hides it.
 */
using UnityEngine;

[System.Serializable]
public class MiniOrReal_Logo : MonoBehaviour {
	
	public exSprite				bgTexture;
	
	public virtual void Awake () {

		if ( Game_Information.gameType == "Mini" ) {
			bgTexture.enabled			= true;
		}
		
		else {
			bgTexture.enabled			= false;
		}
	}
}
