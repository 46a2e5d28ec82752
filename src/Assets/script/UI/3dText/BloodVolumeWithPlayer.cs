/*
 * Health bar and name label for a player tank. On the copy whose root network view is owned
 * locally, every transform under this object is deactivated, which hides the local player's own
 * bar. On other copies, the width follows health, the bar turns to the main camera's yaw every 0.1
 * s, and the player's name appears after three seconds.
 */
using UnityEngine;

public class BloodVolumeWithPlayer : MonoBehaviour {

	public PlayerProperty playerProperty;
	public Camera cam;
	public GameObject bloodSize;
	public exSpriteFont playerName;
	private float X_size;
	// Use this for initialization
	public void Start () {
		// GetComponentsInChildren includes this object's own transform, so the bar's root is
		// switched off along with its children.
		if(transform.root.networkView.isMine){
			foreach(Transform t in gameObject.GetComponentsInChildren<Transform>())
				t.gameObject.active = false;
		}
		X_size = bloodSize.transform.localScale.x;
		Invoke ("FindCamera" , 0.5f);
		InvokeRepeating ("LookAtObj", 0.5f, 0.1f);
		Invoke ("PlayerName", 3);
	}
	
	public  void UpdateBlood(int maxhp,int nowhp){
		if(nowhp < 0)
			nowhp = 0;
		Vector3 scale = bloodSize.transform.localScale;
		scale.x = X_size / maxhp * nowhp;
		bloodSize.transform.localScale = scale;
	}
	
	public void FindCamera(){
		cam = Camera.main;
	}
	
	public void LookAtObj(){
		if(cam != null){
			Vector3 angles = transform.eulerAngles;
			angles.x = 0;
			transform.eulerAngles = angles;
			angles = transform.eulerAngles;
			angles.z = 0;
			transform.eulerAngles = angles;
			angles = transform.eulerAngles;
			angles.y = cam.transform.eulerAngles.y;
			transform.eulerAngles = angles;
		}
	}
	
	public void PlayerName(){
		playerName.enabled = true;
		playerName.renderCamera = cam;
		playerName.text = playerProperty.playername;
	}
}
