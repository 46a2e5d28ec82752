/*
 * Applies hits to a tower. Only the server detects enemy bullets and grenades entering the
 * trigger; it caps the damage and broadcasts PaoBeHit so every peer lowers hp, updates both health
 * bars and runs the threshold checks. The shooter also gets a floating damage number and becomes
 * the tower's enemy through PlayerHitPao.
 */
using UnityEngine;
[System.Serializable]
public class PaoCollider : MonoBehaviour {

	public PaoProperty paoproperty;
	public BloodVolume bloodVolume;
	public GlobalBloodUI globalBloodUI;
	public GameObject boom;
	public GameObject HpDownUI;
	public bool only20 = true;
	public bool only50 = true;
	public void OnTriggerEnter(Collider other){
		if(Network.isServer){
			if(other.tag == "bullet"){
				BulletProperty BP = other.GetComponent<BulletProperty>();
				if(BP.team != paoproperty.team){
					int damage = BP.damage;
					// Each hit is capped at 150, so a 200-damage bullet removes 150 hp.
					if(damage > 150){
						damage = 150;
					}
					networkView.RPC("PaoBeHit",RPCMode.All,damage);
					if(BP.is_player){
						// Sender "0" is the server's own player, so the number is shown here
						// instead of sent by RPC.
						if(BP.sender.ToString() == "0"){
							ShowHpDownUI(damage);
						}else{
							networkView.RPC("RPCShowHpDownUI",BP.sender,damage);
						}
						PlayerHitPao(BP.playerTank);
					}
				}
			}
			if(other.tag == "grenade"){
				GrenadeProperty grenade = other.GetComponent<GrenadeProperty>();
				if(grenade.team != paoproperty.team){
					int damage = grenade.damage;
					if(damage > 150){
						damage = 150;
					}
					networkView.RPC("PaoBeHit",RPCMode.All,damage);
					
					//Hp Down UI
					if(grenade.sender.ToString() == "0"){
						ShowHpDownUI(damage);
					}else{
						networkView.RPC("RPCShowHpDownUI",grenade.sender,damage);
					}
					PlayerHitPao(grenade.playerTank);
				}
			}
		}
	}
	
	public void ShowHpDownUI(int damage){
		GameObject newHpDownUI = (GameObject)Instantiate(HpDownUI,new Vector3(transform.position.x,transform.position.y+6,transform.position.z),transform.rotation);
		newHpDownUI.transform.localScale = new Vector3(20,20,20);
		newHpDownUI.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
	}
	
	public void PlayerHitPao(GameObject playerCollider){
		paoproperty.enemy = playerCollider;
		// Other peers receive the shooter's view ID so they can resolve the same object.
		paoproperty.networkView.RPC("SetPaoEnemy",RPCMode.Others,playerCollider.networkView.viewID);
	}
	
	[RPC]
	public void RPCShowHpDownUI(int damage){
		GameObject newHpDownUI = (GameObject)Instantiate(HpDownUI,new Vector3(transform.position.x,transform.position.y+6,transform.position.z),transform.rotation);
		newHpDownUI.transform.localScale = new Vector3(20,20,20);
		newHpDownUI.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
	}
	
	[RPC]
	public void PaoBeHit(int damage){
		paoproperty.hp -= damage;
		bloodVolume.UpdateBlood(paoproperty.maxhp,paoproperty.hp);
		// The UI is found under the main camera on the first hit.
		if(globalBloodUI == null){
			SetGlobalBloodUI();
		}
		globalBloodUI.UpdateBlood(transform.parent.name,paoproperty.maxhp,paoproperty.hp);
		
		CheckPaoHP();
	}
	
	public void SetGlobalBloodUI(){
		globalBloodUI = Camera.main.GetComponentInChildren<GlobalBloodUI>();
	}
	
	public void CheckPaoHP(){
		// Thresholds are tested from zero up, so a hit sends at most one message; each flag lets
		// its warning fire once. With maxhp 1000, hp 450 sends "50%", hp 180 sends "20%", and one
		// drop from 600 to 150 sends only "20%".
		if(paoproperty.hp <= 0){
			BatterMessage.TowerbeDestroyMessage(transform.parent.name,paoproperty.team,"0%");
			Instantiate(boom,transform.position,transform.rotation);
			Destroy(transform.parent.gameObject);
		}else if(paoproperty.hp <= (paoproperty.maxhp*0.2f)){
			if(only20){
				only20 = false;
				BatterMessage.TowerbeDestroyMessage(transform.parent.name,paoproperty.team,"20%");
			}
		}else if(paoproperty.hp <= (paoproperty.maxhp*0.5f)){
			if(only50){
				only50 = false;
				BatterMessage.TowerbeDestroyMessage(transform.parent.name,paoproperty.team,"50%");
			}
		}
	}
}
