/*
 * Strips parts of a player tank at Start: non-owned copies lose the global blood volume, and the
 * scene name decides whether the global blood UI or enemy counter is destroyed.
 */
using UnityEngine;
[System.Serializable]
public class PlayerTankObjControl : MonoBehaviour {
public GameObject globalBloodVolume;
	public Transform speedUpEffectPoint;
	public GameObject speedUpEffect;
	public GameObject changeskillbutton;
	public GameObject globalBloodUI;
	public GameObject enemyCount;
	public void Start(){
		if(!networkView.isMine){
			Destroy(globalBloodVolume);
		}
		
		changeskillbutton.collider.enabled = false;
		
		if(Application.loadedLevelName == "RealTank_Modern"){
			Destroy(globalBloodUI);
		}
		
		if(Application.loadedLevelName == "Modern" || Application.loadedLevelName == "Modern Local"){
			Destroy(enemyCount);
		}
	}
}
