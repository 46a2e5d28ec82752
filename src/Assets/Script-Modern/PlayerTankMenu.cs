/*
 * Hides the button renderers on Awake; ShowButtons and HideButtons switch every renderer in the
 * buttons array together.
 */
using UnityEngine;
[System.Serializable]
public class PlayerTankMenu : MonoBehaviour {
	
	public GameObject menu;
	public Renderer[] buttons;
	public void Awake(){
		HideButtons();
	}
	
	public void HideButtons(){
		foreach(Renderer rd in buttons){
			rd.active = false;
		}
	}
	
	public void ShowButtons(){
		foreach(Renderer rd in buttons){
			rd.active = true;
		}
	}
	
}
