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
			foreach ( GameObject tanks in realTanks )
				Destroy ( tanks );
			
			moerGamesIcon.material			= realIconMaterial;
			
		}
		
		else if ( Game_Information.gameType == "Real" ) {
			foreach ( GameObject tanks in miniTanks )
				Destroy ( tanks );
				
			moerGamesIcon.material			= miniIconMaterial;
		}
	}
}
