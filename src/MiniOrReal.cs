/*
 * Keeps only the tank objects matching Game_Information.gameType and destroys the other set in
 * Awake, then gives the icon the opposite mode's material; a value other than "Mini" or "Real"
 * changes nothing.
 */
using UnityEngine;

[System.Serializable]
public class MiniOrReal : MonoBehaviour {
	
	public GameObject[]					miniTanks;
	public GameObject[]					realTanks;
	public Renderer						moerGamesIcon;
	public Material						realIconMaterial;
	public Material						miniIconMaterial;
	
	public virtual void Awake () {
		
		if ( Game_Information.gameType == "Mini" ) {
			foreach ( GameObject tank in realTanks )
				Destroy ( tank );
			
			moerGamesIcon.material			= realIconMaterial;
			
		}
		
		else if ( Game_Information.gameType == "Real" ) {
			foreach ( GameObject tank in miniTanks )
				Destroy ( tank );
				
			moerGamesIcon.material			= miniIconMaterial;
		}
	}
}
