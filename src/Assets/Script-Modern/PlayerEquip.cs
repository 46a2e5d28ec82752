/*
 * Attaches a grenade emitter to the gun when the tank holds a GrenadeBomb child and removes it
 * otherwise. Setting has_grenadeskill requests one check on the next Update, which creates the
 * emitter only if none is attached.
 */
using UnityEngine;
[System.Serializable]
public class PlayerEquip : MonoBehaviour {
	public PlayerProperty playerProperty;
	public GameObject gun;
	public GameObject prefab_grenade_emitter;
	public GameObject prefab_booster;
	public GameObject prefab_grenade_emitter_Real;
	public GameObject grenade_emitter;
	public GameObject booster;
	public NetworkViewID viewID;
	public bool has_grenadeskill = false;
		
	public void Update(){
		if(has_grenadeskill){
			// Cleared first so the check runs once per request, not every frame.
			has_grenadeskill = false;
			if(gameObject.GetComponentInChildren<GrenadeBomb>() != null){
				if(grenade_emitter == null){
					GameObject newgrenade_emitter = null;
					if(Game_Information.gameType == "Mini"){
						newgrenade_emitter = (GameObject)Instantiate(prefab_grenade_emitter,prefab_grenade_emitter.transform.position,prefab_grenade_emitter.transform.rotation);
					}else if(Game_Information.gameType == "Real"){
						newgrenade_emitter = (GameObject)Instantiate(prefab_grenade_emitter_Real,prefab_grenade_emitter_Real.transform.position,prefab_grenade_emitter_Real.transform.rotation);
					}
					newgrenade_emitter.name = "grenade_emitter";
					newgrenade_emitter.transform.parent = gun.transform;
					// The prefab's own placement is replaced by this fixed offset from the gun
					// once parented.
					newgrenade_emitter.transform.localPosition = new Vector3(0f,0.41f,-0.81f);
					newgrenade_emitter.transform.localEulerAngles = Vector3.zero;
					foreach(Renderer rd in newgrenade_emitter.GetComponentsInChildren<Renderer>()){
						// Every emitter renderer takes the team material from PlayerWhoTeam.
						rd.material = PlayerWhoTeam();
					}
					grenade_emitter = newgrenade_emitter;
				}
			}else if(gameObject.GetComponentInChildren<GrenadeBomb>() == null){
				Destroy(grenade_emitter);
			}
		}
	}
	
	public Material PlayerWhoTeam(){
		// Team "A" gives blue and "B" red, from the RealTank table in the RealTank_Modern scene
		// and the general one otherwise; other teams get null.
		switch (playerProperty.playerteam){
			case "A":
				if(Application.loadedLevelName == "RealTank_Modern"){
					return StaticSceneObj_RealTank.playerTankMaterial_No7_Blue;
				}else{
					return StaticSceneObj.playerTankMaterial_No7_Blue;
				}
			case "B":
				if(Application.loadedLevelName == "RealTank_Modern"){
					return StaticSceneObj_RealTank.playerTankMaterial_No7_Red;
				}else{
					return StaticSceneObj.playerTankMaterial_No7_Red;
				}
		}
		return null;
	}
}
