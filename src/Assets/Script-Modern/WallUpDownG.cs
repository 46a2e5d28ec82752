/*
 * Moves a wall 0.2 units per frame while @bool is set: STATE 1 raises it, STATE 3 lowers it to
 * normal_height.
 */
using UnityEngine;
[System.Serializable]
public class WallUpDownG : MonoBehaviour {

	public float normal_height;
	public float up_height;
	public float down_height;
	public int STATE;
	public bool @bool;

	public void Update(){
		if(@bool){
			if(STATE == 1){Up();}
			else if(STATE == 3){Normal();}
		}
	}
	
	public void Normal(){
		if(transform.position.y > normal_height){
			transform.Translate(0,-0.2f,0);
		}else{
			Vector3 newPos = transform.position;
			newPos.y = normal_height;
			transform.position = newPos;
			@bool = false;
		}
	}
	
	public void Up(){
		// Overshoot is snapped back: with up_height 1, a step from 0.9 reaches 1.1, then lands on
		// 1.
		if(transform.position.y < up_height){
			transform.Translate(0,0.2f,0);
		}else{
			Vector3 newPos = transform.position;
			newPos.y = up_height;
			transform.position = newPos;
			@bool = false;
		}
	}
}
