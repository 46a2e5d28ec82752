/*
 * Scales two team bars along x by current over max hp, and every 0.1 s after a 0.5 s delay turns
 * this object to the camera's yaw while keeping it upright.
 */
using UnityEngine;

[System.Serializable]
public class EnergyVolume : MonoBehaviour {
	public GameObject teamA_Energy;
	public GameObject teamB_Energy;
	public Renderer teamA_Texture;
	public Renderer teamB_Texture;
	public GameObject cam;

	float A_X_size;
	float B_X_size;

	public virtual void Start () {
		// Full-hp widths are read once here, and all later scaling is relative to them.
		A_X_size = teamA_Energy.transform.localScale.x;
		B_X_size = teamB_Energy.transform.localScale.x;
		Invoke("FindCamera",0.5f);
		InvokeRepeating("LookAtObj",0.5f,0.1f);
	}
	
	public virtual void UpdateATeamEnergy ( float maxhp , float nowhp  ){
		if(nowhp<0) nowhp = 0;
		// For example, width 2, maxhp 100 and nowhp 25 give 0.5; negative hp is clamped to 0 so
		// the bar never flips.
		float scaleX = A_X_size/maxhp*nowhp;
		teamA_Energy.transform.localScale = new Vector3(scaleX,teamA_Energy.transform.localScale.y,teamA_Energy.transform.localScale.z);
	}
	public virtual void UpdateBTeamEnergy ( float maxhp , float nowhp  ){
		if(nowhp<0) nowhp = 0;
		float scaleX = B_X_size/maxhp*nowhp;
		teamB_Energy.transform.localScale = new Vector3(scaleX,teamB_Energy.transform.localScale.y,teamB_Energy.transform.localScale.z);
	}

	public virtual void FindCamera (){
		cam = GameObject.FindWithTag("MainCamera");
	}
	public virtual void LookAtObj (){
		// Does nothing until FindCamera has set cam.
		if(cam!=null){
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
