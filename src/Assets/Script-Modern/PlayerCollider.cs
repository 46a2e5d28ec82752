/*
 * Applies damage and healing to a player tank. The owning peer detects enemy bullets and grenades,
 * records the last hitter, shows its damage number and broadcasts BeHit so every peer updates hp
 * and the health bar. Standing in an "hp++" trigger broadcasts AddHP at most once per half second.
 */
using UnityEngine;
[System.Serializable]
public class PlayerCollider : MonoBehaviour {
	public PlayerProperty playerproperty;
	public BloodVolumeWithPlayer bloodVolume;
	public Transform playerHP;
	public GameObject playerHpDownUI;
	public CheckPlayerProperty checkPlayerProperty;
	public float time;
	public void OnTriggerEnter(Collider other){
		bool is_Network = true;
		if(networkView.isMine){
			if(gameObject.tag == "Player"){
				if(other.tag == "bullet"){
					BulletProperty bp = other.GetComponent<BulletProperty>();
					if(bp.team != playerproperty.playerteam){
						// Only bullets with is_network true are broadcast; others just record the
						// hitter and show the number, leaving hp unchanged.
						if(bp.is_network == is_Network){
							playerproperty.whoLastHit = bp.tankname;
							ShowHpDownUI(bp.damage,bp.is_player,bp.sender);
							networkView.RPC("BeHit",RPCMode.All,bp.damage);
						}else{
							playerproperty.whoLastHit = bp.tankname;
							ShowHpDownUI(bp.damage,bp.is_player,bp.sender);
						}
					}
				}
				if(other.tag == "grenade"){
					GrenadeProperty gp = other.GetComponent<GrenadeProperty>();
					if(gp.team != playerproperty.playerteam ){
						if(gp.is_network == is_Network){
							playerproperty.whoLastHit = gp.tankname;
							ShowHpDownUI(gp.damage,gp.is_player,gp.sender);
							networkView.RPC("BeHit",RPCMode.All,gp.damage);
						}
					}
				}
			}
		}
	}
	
	public void OnTriggerStay(Collider other){
		if(networkView.isMine){
			if(other.tag == "hp++"){
				if(playerproperty.hp < playerproperty.Max_hp){
					// time holds the last heal, so after a heal at 10.0 s the next waits until
					// past 10.5 s.
					if(Time.time - time > 0.5f){
						time = Time.time;
						networkView.RPC("AddHP",RPCMode.All);
					}
				}
			}
		}
	}
	
	public void ShowHpDownUI(int damage,bool is_Player,NetworkPlayer player){
		GameObject newHpDownUI = (GameObject)Instantiate(playerHpDownUI,new Vector3(playerHP.position.x,playerHP.position.y+0.15f,playerHP.position.z),playerHP.rotation);
		newHpDownUI.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
		// Parented to playerHP so it follows that point.
		newHpDownUI.transform.parent = playerHP;
		if(is_Player){
			// Shooter "0", the server, is messaged directly; other shooters are messaged directly
			// by the server or, from a client, relayed through CallBackToServer.
			if(player.ToString() == "0"){
				networkView.RPC("RPCShowHpDownUI",player,damage);
			}else{
				if(Network.isServer){
					networkView.RPC("RPCShowHpDownUI",player,damage);
				}else{
					networkView.RPC("CallBackToServer",RPCMode.Server,player,damage);
				}
			}
		}
	}
	
	[RPC]
	public void CallBackToServer(NetworkPlayer player,int damage){
		networkView.RPC("RPCShowHpDownUI",player,damage);
	}
	
	[RPC]
	public void RPCShowHpDownUI(int damage){
		GameObject newHpDownUI = (GameObject)Instantiate(playerHpDownUI,new Vector3(transform.root.position.x,transform.root.position.y+6,transform.root.position.z),transform.root.rotation);
		newHpDownUI.transform.localScale = new Vector3(20,20,20);
		newHpDownUI.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
	}
	
	[RPC]
	public void BeHit(int damage){
		// Defense reduces each hit, so 40 damage against def 10 removes 30 hp.
		playerproperty.hp -= damage - playerproperty.def;
		bloodVolume.UpdateBlood(playerproperty.Max_hp,playerproperty.hp);
		// Only the owner runs the hp checks, so they happen once per hit.
		if(networkView.isMine){
			checkPlayerProperty.HpCheck(playerproperty.hp,damage);
			playerproperty.CheckHP();
		}
	}
	
	[RPC]
	public void AddHP(){
		playerproperty.hp += 1;
		checkPlayerProperty.SetOldHp(playerproperty.hp);
		bloodVolume.UpdateBlood(playerproperty.Max_hp,playerproperty.hp);
	}
}
