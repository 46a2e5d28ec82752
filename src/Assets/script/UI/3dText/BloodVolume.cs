/*
 * Scales a health bar's width by remaining health and keeps it turned to the camera's yaw, which
 * it looks up by the "MainCamera" tag half a second after Start.
 */
using UnityEngine;

public class BloodVolume : MonoBehaviour {

	public GameObject bloodSize;
	public GameObject cam;
	private float X_size;
	// Use this for initialization
	public void Start () {
		X_size = bloodSize.transform.localScale.x;
		Invoke ("FindCamera" , 0.5f);
		InvokeRepeating ("LookAtObj", 0.5f, 0.1f);
	}
	
	public  void UpdateBlood(int maxhp,int nowhp){
		if(nowhp < 0)
			nowhp = 0;
		Vector3 scale = bloodSize.transform.localScale;
		// Width is proportional to health: full width 2, maxhp 100 and nowhp 25 give 0.5; negative
		// health is clamped to zero first.
		scale.x = X_size / maxhp * nowhp;
		bloodSize.transform.localScale = scale;
	}

	public void FindCamera(){
		cam = GameObject.FindWithTag ("MainCamera");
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

}
