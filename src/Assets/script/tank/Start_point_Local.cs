/*
 * Wave spawner like Start_point, but Start derives the wave size and the pause between waves from
 * LocalSceneLevel_Information.lvNum, overriding the inspector values.
 */
using UnityEngine;
//生成tank
public class Start_point_Local : MonoBehaviour {
	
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
		// Normal tanks: team A gets 3 from level 25 on, and team B gets 2, 1, then 0 for levels
		// 25, 26 and 27 upward. Below 25 the size cycles with lvNum % 3: level 7 gives 1, level 8
		// gives 2, level 9 gives 3. At level 25 and above, a team other than A or B keeps its
		// inspector value.
		if(!is_BigAITank){
			if(LocalSceneLevel_Information.lvNum == 25){
				if(team == "A")
					tanknumber = 3;
				else if(team == "B")
					tanknumber = 2;
			}
			else if(LocalSceneLevel_Information.lvNum == 26){
				if(team == "A")
					tanknumber = 3;
				else if(team == "B")
					tanknumber = 1;
			}
			else if(LocalSceneLevel_Information.lvNum >= 27){
				if(team == "A")
					tanknumber = 3;
				else if(team == "B")
					tanknumber = 0;
			}
			else if(LocalSceneLevel_Information.lvNum % 3 == 1)
				tanknumber = 1;
			else if(LocalSceneLevel_Information.lvNum % 3 == 2)
				tanknumber = 2;
			else if(LocalSceneLevel_Information.lvNum % 3 == 0)
				tanknumber = 3;
			
			reload_time = Level();
		}
		else{
			// Big tanks: one per wave below level 25, then 2 at 25, 3 at 26, and 4 from 27 on.
			if(LocalSceneLevel_Information.lvNum < 25)
				tanknumber = 1;
			else if(LocalSceneLevel_Information.lvNum == 25)
				tanknumber = 2;
			else if(LocalSceneLevel_Information.lvNum == 26)
				tanknumber = 3;
			else if(LocalSceneLevel_Information.lvNum == 27)
				tanknumber = 4;
			else if(LocalSceneLevel_Information.lvNum > 27)
				tanknumber = 4;
			reload_time = Level();
		}
		// number counts down within a wave, while tanknumber keeps the wave size for each reload.
		number = tanknumber;
	}
	
	// Update is called once per frame
	public void Update () {
		// With tanknumber 0, number stays 0, so Update only cycles through the pause and spawns
		// nothing.
		if(number > 0){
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
	
	/// <summary>
	/// Returns the pause in seconds: 60 for levels 1–3, 7–9, 13–15, 19–21 and 25 upward, and 35 for
	/// 4–6, 10–12, 16–18 and 22–24; level 11 gives 35. Level 0 or below gives 0, so the next wave
	/// reloads on the frame after the pause starts.
	/// </summary>
	public float Level(){
		if(LocalSceneLevel_Information.lvNum >= 1 && LocalSceneLevel_Information.lvNum <= 3)
			return 60f;
		else if(LocalSceneLevel_Information.lvNum >= 4 && LocalSceneLevel_Information.lvNum <= 6)
			return 35f;
		else if(LocalSceneLevel_Information.lvNum >= 7 && LocalSceneLevel_Information.lvNum <= 9)
			return 60f;
		else if(LocalSceneLevel_Information.lvNum >= 10 && LocalSceneLevel_Information.lvNum <= 12)
			return 35f;
		else if(LocalSceneLevel_Information.lvNum >= 13 && LocalSceneLevel_Information.lvNum <= 15)
			return 60f;
		else if(LocalSceneLevel_Information.lvNum >= 16 && LocalSceneLevel_Information.lvNum <= 18)
			return 35f;
		else if(LocalSceneLevel_Information.lvNum >= 19 && LocalSceneLevel_Information.lvNum <= 21)
			return 60f;
		else if(LocalSceneLevel_Information.lvNum >= 22 && LocalSceneLevel_Information.lvNum <= 24)
			return 35f;
		else if(LocalSceneLevel_Information.lvNum >= 25 && LocalSceneLevel_Information.lvNum <= 27)
			return 60f;
		else if(LocalSceneLevel_Information.lvNum >= 28)
			return 60f;
		
		
		return 0f;
	}
	
	[RPC]
	public void SetTankTeam(NetworkViewID ID, string team, string boxname){
		NetworkView.Find(ID).GetComponent<AITankProperty>().team = team;
		NetworkView.Find(ID).GetComponent<AITankProperty>().boxname = boxname;
	}
}
