/*
 * Server-side wave spawner; clients disable it in Start. After start_time, it network-instantiates
 * one tank every interval seconds until tanknumber have spawned, waits reload_time, then starts
 * another wave. For normal tanks, each spawn sends an RPC to all peers setting the tank's team and
 * boxname; this spawner's object name becomes the boxname, which the tank uses to find its path.
 */
using UnityEngine;
//生成tank
public class Start_point : MonoBehaviour {
	
	public string team;
	public GameObject AITank;
	public int tanknumber;
	public float start_time;
	public float interval;
	public float reload_time;
	public float delay_time;
	public float time1,time2,time3;
	private int number;
	public GameObject clone;
	public bool @bool = true;
	public bool is_BigAITank;
	// Use this for initialization

	public void Start () {
	if(Network.isClient)
		enabled = false;
	time1 = Time.time;
	time2 = Time.time;
	time3 = Time.time;
	number = tanknumber;
	}
	
	// Update is called once per frame
	public void Update () {
		if(number > 0){
			// time1 is stamped only in Start, so start_time delays the first wave alone.
			if(Time.time - time1 > start_time){
				//number->間格數
				if(Time.time - time2 > interval){
					time2 = Time.time;
					clone = (GameObject)Network.Instantiate(AITank,transform.position,transform.rotation,0);
					if(!is_BigAITank)
						networkView.RPC ("SetTankTeam", RPCMode.All, clone.networkView.viewID, team, this.gameObject.name);
					
					number--;
				}

			}
		}
		else{
			// @bool marks the first frame of the pause, when time3 is stamped.
			if(@bool){
				@bool = false;
				time3 = Time.time;
			}
			else{
				if(Time.time - time3 > reload_time){
					number = tanknumber;
					@bool = true;
				}
			}
		}
	}
	[RPC]
	public void SetTankTeam(NetworkViewID ID, string team, string boxname){
		NetworkView.Find(ID).GetComponent<AITankProperty>().team = team;
		NetworkView.Find(ID).GetComponent<AITankProperty>().boxname = boxname;
	}
}
