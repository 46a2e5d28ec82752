/*
 * Runs a networked AI tank. The server moves it toward path points while STATE equals MOVE. When
 * trigger contacts with opposing players, tanks, turrets or bases fill the tanks list, it switches
 * to FIRE, aims at the first entry and shoots every two seconds. Clients only mirror this:
 * SetEnemy and ClearEnemy RPCs give them the target to aim the turret at, and RpcAIOpenFire makes
 * them spawn matching bullets.
 */
using UnityEngine;
using System.Collections;

public class AITankProperty : MonoBehaviour {

	public ArrayList tanks = new ArrayList ();
	public string team;
	public string boxname;
	public int maxhp = 100;
	public int hp = 100;
	public int atk = 20;
	/// <summary>
	/// STATE is compared with MOVE (0 by default) and FIRE (1); since STATE also starts at 0, a new
	/// tank begins in the move state.
	/// </summary>
	public int  STATE;
	public int MOVE;
	public int FIRE = 1;
	public GameObject tankup;
	public GameObject turretpoint;
	public GameObject firepoint;
	public Transform  move_target;
	public GameObject enemy;
	public GameObject bullet;
	private float time;
	public bool is_notEnemy = true;
	public Transform[] pathPoint;
	public string whoLastHit; 
	
	public void Awake(){
		// Copies maxhp into hp, so a maxhp set in the inspector wins over the initial 100.
		hp = maxhp ;
		// Runs on server and clients alike; it does nothing until GetAITankPathPoint sets
		// move_target.
		InvokeRepeating ("LookAtMoveTarget", 0 , 0.1f);
	}
	
	public  void Update () {
		//server的AItank根據其狀態做事
		//client的AItank檢查enemy並轉頭看敵人
		if(Network.isServer){
			// Until a target exists, each server frame asks every peer, the server included, to
			// look up the same path.
			if(move_target == null)
				networkView.RPC("GetAITankPathPoint", RPCMode.All);
			if(this.STATE == MOVE)	Move();
			else if(this.STATE == FIRE) Fire();
		}
		else{
			// Client-side aiming uses the enemy delivered by SetEnemy, with the same yaw and pitch
			// math as Fire.
			if(enemy!=null){
				var enemy_angle_y = Quaternion.LookRotation (enemy.transform.position - tankup.transform.position).eulerAngles.y;
				var turret_angle_x = Quaternion.LookRotation (enemy.transform.position - tankup.transform.position).eulerAngles.x;
				Quaternion rotation = tankup.transform.rotation;
				Vector3 rotationAngles = rotation.eulerAngles;
				rotationAngles.y = enemy_angle_y;
				rotation.eulerAngles = rotationAngles;
				tankup.transform.rotation = rotation;
				Vector3 turretAngles = turretpoint.transform.eulerAngles;
				turretAngles.x = turret_angle_x;
				turretpoint.transform.eulerAngles = turretAngles;
				is_notEnemy = true;
			}
			else{
				// is_notEnemy makes the turret reset happen once after the target is lost, not
				// every frame.
				if(is_notEnemy){
					is_notEnemy = false;
					tankup.transform.localEulerAngles = Vector3.zero ;
					turretpoint.transform.localEulerAngles = Vector3.zero ;
				}
			}
		}
	}
	
	public  void Move () {
		// Four units per second along the tank's local forward; deltaTime keeps the speed
		// independent of frame rate.
		transform.Translate(Vector3.forward * 4 * Time.deltaTime);
	}
     
	public  void Fire () {
		// There are three cases: an empty list falls to the outer else, which stops firing and
		// resumes moving; a live head target is aimed at; a null enemy drops the head entry and
		// retargets.
		if(tanks.Count != 0)
		if(enemy != null){

			var enemy_angle_y = Quaternion.LookRotation (enemy.transform.position - tankup.transform.position).eulerAngles.y;
			var turret_angle_x = Quaternion.LookRotation (enemy.transform.position - tankup.transform.position).eulerAngles.x;
			Vector3 tankAngles = tankup.transform.eulerAngles;
			tankAngles.y = enemy_angle_y;
			tankup.transform.eulerAngles = tankAngles;
			Vector3 turretAngles = turretpoint.transform.eulerAngles;
			turretAngles.x = turret_angle_x;
			turretpoint.transform.eulerAngles = turretAngles;
			
			// Shots are at least two seconds apart; time starts at 0, so the first shot fires as
			// soon as Time.time passes 2.
			if(Time.time - time > 2){
				time = Time.time;
				OpenFire ();
			}
		}
		else{
			// Removes the tracked entry; if the new head is also null, the next frame removes it
			// too.
			tanks.RemoveAt(0);
			if(tanks.Count != 0){
				this.enemy = (GameObject)tanks[0];
				if(enemy!=null)
					networkView.RPC("SetEnemy", RPCMode.OthersBuffered, enemy.networkView.viewID);
			}
		}	
		else{
			// Points the turret back along the hull before the tank drives on.
			tankup.transform.localEulerAngles = Vector3.zero ;
			turretpoint.transform.localEulerAngles = Vector3.zero ;
			STATE = MOVE;
		}
		
	}

	/// <summary>
	/// Spawns the server's bullet with this tank's damage and team, then has every other peer spawn
	/// its own copy.
	/// </summary>
	public virtual void OpenFire(){
		GameObject clone = null;
		clone = (GameObject)Object.Instantiate (bullet, firepoint.transform.position, firepoint.transform.rotation);
		clone.GetComponent<BulletProperty> ().damage = atk;
		clone.GetComponent<BulletProperty> ().team = team;
		clone.GetComponent<BulletProperty> ().tankname = "AITank";
		clone.GetComponent<BulletProperty> ().is_network = true;
		clone.GetComponent<BulletProperty> ().is_AI = true;
		networkView.RPC ("RpcAIOpenFire", RPCMode.Others);
	}

	/// <summary>
	/// Only the server tracks targets. Team is read from the root for players and tanks, from the
	/// parent for "Pao", and from the collider itself for "Base". Because entries are appended and
	/// enemy is reset to tanks[0], a newcomer becomes the target only when the list was empty.
	/// </summary>
	public void OnTriggerEnter (Collider other){
		if(Network.isServer){
			//追蹤敵人到自己的範圍
			if(other.tag == "Player") {
				if(other.transform.root.GetComponent<PlayerProperty>().playerteam != team){
					tanks.Add(other.gameObject);
					this.enemy = (GameObject)tanks[0];
					if(enemy!=null)
						networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
			else if(other.tag == "AITank"){
				if(other.transform.root.GetComponent<AITankProperty>().team != team){
					tanks.Add(other.gameObject);
					this.enemy = (GameObject)tanks[0];
					if(enemy!=null)
						networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
			else if(other.tag == "BigAITank"){
				if(other.transform.root.GetComponent<AIBigTankProperty>().team != team){
					tanks.Add(other.gameObject);
					this.enemy = (GameObject)tanks[0];
					if(enemy!=null)
						networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
			else if(other.tag == "Pao"){
				if(other.transform.parent.GetComponent<PaoProperty>().team != team){
					tanks.Add(other.gameObject);
					this.enemy = (GameObject)tanks[0];
					if(enemy!=null)
						networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
			else if(other.tag == "Base"){
				if(other.GetComponent<BaseProperty>().team != team){
					tanks.Add(other.gameObject);
					this.enemy = (GameObject)tanks[0];
					if(enemy!=null)
						networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
		}
	}
	
	public void OnTriggerExit (Collider other){
		if(Network.isServer){
			for(int i = 0; i < tanks.Count; i++){
				if(other.gameObject == tanks[i] && (other.tag == "Player" || other.tag == "AITank" || other.tag == "Pao"|| other.tag == "Base" || other.tag == "BigAITank")){
					tanks.RemoveAt(i);
					//被移除的敵人為追蹤目標
					if(tanks.Count != 0 && i == 0){
						this.enemy = (GameObject)tanks[0];
						if(enemy!=null)
							networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					}
					if(tanks.Count == 0){
						this.enemy = null;
						networkView.RPC("ClearEnemy", RPCMode.Others);
					}
				}
			}
		}
	}

	/// <summary>
	/// LookAt turns the whole tank, pitch included.
	/// </summary>
	public void LookAtMoveTarget(){
		if(move_target != null)
			transform.LookAt (move_target);
	}
	[RPC]
	public virtual void RpcAIOpenFire () {
		GameObject clone = null;
		clone = (GameObject)Object.Instantiate (bullet, firepoint.transform.position, firepoint.transform.rotation);
		clone.GetComponent<BulletProperty> ().is_network = true;
		clone.GetComponent<BulletProperty> ().damage = atk;
		clone.GetComponent<BulletProperty> ().tankname = "AITank";
		clone.GetComponent<BulletProperty> ().team = team;
		clone.GetComponent<BulletProperty> ().is_AI = true; 
	}
	[RPC]
	public void SetEnemy (NetworkViewID ID){
		enemy = NetworkView.Find (ID).gameObject;
	}
	[RPC]
	public void ClearEnemy (){
		enemy = null;
	}
	[RPC]
	public void GetAITankPathPoint(){
		pathPoint = StaticSceneObj.GetPathPoint (boxname);
		move_target = pathPoint [0];
	}
}
