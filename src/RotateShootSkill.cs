/*
 * Runs a timed tank skill. When @bool is raised, the tank swaps to its No03 model, its collider is
 * turned off and Touchaddforce is flagged. For the next five seconds, each RotateShoot call (also
 * sent to other peers by RPC) fires a twelve-shot burst that sweeps the fire point 90 degrees and
 * back. The owning copy spawns bullets through OpenFire and remote copies through
 * NetworkOpenRotateFire. CheckOwnSkill finds which other skill the tank carries, and
 * CheckSkillState uses that skill and bool2 to pick the model pieces to show on start, end or
 * destruction.
 */
using UnityEngine;

[System.Serializable]
public class RotateShootSkill : MonoBehaviour {
	public PlayerProperty playerproperty;
	public Touchaddforce touchaddforce;
	
	public TankRenderer tankRenderer;
	public PlayerTankSound playerTankSound;
	public GameObject whiteSmoke;
	
	public GameObject bullet;
	public Transform firePoint;
	public GameObject fireEffect;
	public Transform rotateFireEffectPoint;
	
	/// <summary>
	/// Time.time when the skill was last started; Update ends the skill once more than 5 seconds
	/// have passed since then.
	/// </summary>
	public float time;
	/// <summary>
	/// Time.time of the last shot, used to space burst shots at least 0.05 seconds apart.
	/// </summary>
	public float time2;
	
	/// <summary>
	/// Start request: Update consumes it on the next frame and clears it.
	/// </summary>
	public bool @bool ;
	/// <summary>
	/// True while the skill is running; CheckSkillState reads it to tell a start call (false) from
	/// an end call (true).
	/// </summary>
	public bool bool2 ;
	/// <summary>
	/// True while a burst is in progress; set by RotateShoot or its RPC and cleared after the
	/// twelfth shot.
	/// </summary>
	public bool is_OpenFire ;
	
	/// <summary>
	/// Copied onto every bullet spawned by either fire method.
	/// </summary>
	public NetworkPlayer sender;
	/// <summary>
	/// Shot counter for the current burst, from 1 to 12; shots 1 to 6 turn the fire point +15
	/// degrees after firing and shots 7 to 12 turn it back by -15.
	/// </summary>
	public int fireTime = 1;
	
	
	public Hide ownHideSkill;
	public MinifySkill ownMinifySkill;
	public LargenSkill ownLargenSkill;
	public LevitationSkill ownLevitationSkill;
	/// <summary>
	/// Set by CheckOwnSkill to Hide, Minify, Largen, Levitation or Nothing, and used as the switch
	/// key in CheckSkillState.
	/// </summary>
	public string ownWhatSkill;
	
	// Update is called once per frame
	public void  Update (){
		
		// Start path. The tank's own skill is looked up only when none is cached.
		// CheckSkillState(false) runs while bool2 still holds its old value, so with bool2 false
		// it takes the branches that switch to the No03 model.
		if (@bool) {
			// Hands Touchaddforce a reference to this component.
			touchaddforce.rotateShoot = this;
		//check ability end time 
			time = Time.time;
		if(ownHideSkill == null &&ownMinifySkill == null &&ownLargenSkill == null &&ownLevitationSkill == null)
			CheckOwnSkill();
			
			CheckSkillState(false);
			
			
			@bool = false;
			bool2 = true;
			touchaddforce.is_rotateShoot = true;
			fireTime = 1;
			is_OpenFire = false;
			// The collider stays off for the whole active period and is turned back on by
			// ResetRotateShoot or by the destroy check below.
			this.gameObject.collider.enabled = false;
		}
		
		if (bool2) {
			// At most one shot per frame, and only once 0.05 seconds have passed since time2, so a
			// burst of 12 shots takes at least about 0.6 seconds.
			if (is_OpenFire == true &&
				(Time.time - time2 > 0.05f)) {
				time2 = Time.time;
				// The owning peer fires with OpenFire; copies on other peers, which got
				// is_OpenFire through RPCRotateShoot, fire with NetworkOpenRotateFire.
				if (networkView.isMine == true)
					OpenFire();//for single
				else
					NetworkOpenRotateFire();
				// Each shot is fired before the turn, so starting from 315 degrees the 12 shots go
				// out at 315, 330, 345, 0, 15, 30, 45, then back through 30, 15, 0, 345 and 330.
				if (fireTime < 7) {
					Vector3 angles = firePoint.localEulerAngles;
					angles.y = (firePoint.localEulerAngles.y + 15);
					firePoint.localEulerAngles = angles;
				} else if(fireTime >= 7) {
					Vector3 angles = firePoint.localEulerAngles;
					angles.y = (firePoint.localEulerAngles.y - 15);
					firePoint.localEulerAngles = angles;
				}
				fireTime ++;
				
				// After the twelfth shot the counter passes 12 and the burst ends. The fire point
				// is then set to 315 degrees absolute, so every later burst starts from that
				// heading whatever the first one started at.
				if (fireTime > 12) {
					fireTime = 1;
					is_OpenFire = false;
					Vector3 resetAngles = firePoint.localEulerAngles;
					resetAngles.y = (315);
					firePoint.localEulerAngles = resetAngles;
				}
				
		
				
			}
			
			// The skill ends only after 5 seconds and never in the middle of a burst, so a burst
			// started near the limit finishes first.
			if (Time.time - time > 5 &&
				is_OpenFire == false) {
				
				if(ownHideSkill == null && ownMinifySkill == null && ownLargenSkill == null && ownLevitationSkill == null)
					CheckOwnSkill();
				
				// This runs before bool2 is cleared, so CheckSkillState sees bool2 true and takes
				// its end branches. These restore the No01 model, or the No05/No06 model for
				// Largen and Minify when their STATE is not 1.
				CheckSkillState(false);
				
				bool2 = false;
				
				ResetRotateShoot();
			}
		}
	
		
		//new add to fix the bug let rped to level >= 3 to skill be replace
		if (playerproperty.STATE == playerproperty.DESTROY && bool2 == true) {
			bool2 = false;
			touchaddforce.is_rotateShoot = false;
			this.gameObject.collider.enabled = true;
			
			tankRenderer.tankBodyNo03.active = false;
			tankRenderer.tankGunNo03.active = false;
			tankRenderer.tankTurretNo03.active = false;
			
			tankRenderer.tankBodyNo01.active = true;
			tankRenderer.tankGunNo01.active = true;
			tankRenderer.tankTurretNo01.active = true;
		
		}
	
	}
	
	/// <summary>
	/// Starts a burst on this copy and, through RPCRotateShoot, on every other peer's copy. Update
	/// only fires while bool2 is true, so a call outside the active period leaves is_OpenFire set
	/// until the next start clears it.
	/// </summary>
	public void  RotateShoot (){
		is_OpenFire = true;
		networkView.RPC("RPCRotateShoot",RPCMode.Others);
	}
	
	[RPC]
	public void  RPCRotateShoot (){
		is_OpenFire = true;	
	}
	
	/// <summary>
	/// Owner-side shot. It plays the fire sound and spawns a half-size muzzle effect at
	/// rotateFireEffectPoint, facing the main camera, with a random roll of 0 to 359 degrees. It
	/// then spawns a bullet at firePoint's current position and rotation.
	/// </summary>
	public void  OpenFire (){
		playerTankSound.OpenFireSound();
		GameObject fireobj = (GameObject)Instantiate(fireEffect,
									rotateFireEffectPoint.position,
									Camera.main.transform.rotation);
		fireobj.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		Vector3 fireAngles = fireobj.transform.localEulerAngles;
		fireAngles.z = (Random.Range(0,360));
		fireobj.transform.localEulerAngles = fireAngles;
		GameObject bulletobj = (GameObject)Instantiate(bullet,
									firePoint.position,
									firePoint.rotation);
		// Largen is checked first and gives 250 damage. Otherwise minify gives atk * 0.75,
		// truncated (atk 90 gives 67.5, stored as 67), and otherwise damage is plain atk.
		if(touchaddforce.is_largen == true) 
			bulletobj.GetComponent<BulletProperty>().damage = 250;
		else if(touchaddforce.is_minify == true)
			bulletobj.GetComponent<BulletProperty>().damage = (int)(playerproperty.atk * 0.75f);
		else
			bulletobj.GetComponent<BulletProperty>().damage = playerproperty.atk;
		
		bulletobj.GetComponent<BulletProperty>().tankname = playerproperty.playername;
		bulletobj.GetComponent<BulletProperty>().team = playerproperty.playerteam;
		bulletobj.GetComponent<BulletProperty>().is_player = true;
		
		bulletobj.GetComponent<BulletProperty>().sender = sender;
		bulletobj.GetComponent<BulletProperty>().playerTank = touchaddforce.playerCollider;
		
		// Only this owner-side path marks the bullet as a rotate-shoot bullet.
		bulletobj.GetComponent<BulletProperty>().is_rotateShoot = true;
		
	}
	
		/// <summary>
		/// Remote-copy shot: same effect, bullet and damage rules as OpenFire, but with no fire
		/// sound, with is_network set and without is_rotateShoot.
		/// </summary>
		public void  NetworkOpenRotateFire (){
		GameObject fireobj = (GameObject)Instantiate(fireEffect,
									rotateFireEffectPoint.position,
									Camera.main.transform.rotation);
		fireobj.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		Vector3 fireAngles = fireobj.transform.localEulerAngles;
		fireAngles.z = (Random.Range(0,360));
		fireobj.transform.localEulerAngles = fireAngles;
		GameObject bulletobj = (GameObject)Instantiate(bullet,
									firePoint.position,
									firePoint.rotation);
		if(touchaddforce.is_largen == true) 
			bulletobj.GetComponent<BulletProperty>().damage = 250;
		else if(touchaddforce.is_minify == true)
			bulletobj.GetComponent<BulletProperty>().damage = (int)(playerproperty.atk * 0.75f);
		else
			bulletobj.GetComponent<BulletProperty>().damage = playerproperty.atk;
		bulletobj.GetComponent<BulletProperty>().tankname = playerproperty.playername;
		bulletobj.GetComponent<BulletProperty>().team = playerproperty.playerteam;
		bulletobj.GetComponent<BulletProperty>().is_network = true;
		bulletobj.GetComponent<BulletProperty>().is_player = true;
		
		bulletobj.GetComponent<BulletProperty>().sender = sender;
		bulletobj.GetComponent<BulletProperty>().playerTank = touchaddforce.playerCollider;
		
	}
	
	/// <summary>
	/// Runs CheckSkillState with is_Destroy true, whose branches only change the model while bool2
	/// is still true, then turns the collider back on and clears the Touchaddforce flag.
	/// </summary>
	public void  OnDestroy (){
		CheckSkillState(true);
		ResetRotateShoot();
	}
	
	public void  ResetRotateShoot (){
		touchaddforce.is_rotateShoot = false;
		
		this.gameObject.collider.enabled = true;
	}
	
	/// <summary>
	/// Searches the whole tank hierarchy from the root and caches the first skill found, in the
	/// order Hide, Minify, Largen, Levitation; once one matches, the later types are not checked.
	/// If none is found, all four references stay null, so Update searches again on the next start
	/// or end.
	/// </summary>
	public void  CheckOwnSkill (){
		if (transform.root.GetComponentInChildren<Hide>() != null) {
			ownHideSkill = transform.root.GetComponentInChildren<Hide>();
			ownWhatSkill = "Hide";
		}else if(transform.root.GetComponentInChildren<MinifySkill>() != null) {
			ownMinifySkill = transform.root.GetComponentInChildren<MinifySkill>();
			ownWhatSkill = "Minify";
		}else if(transform.root.GetComponentInChildren<LargenSkill>() != null) {
			ownLargenSkill = transform.root.GetComponentInChildren<LargenSkill>();
			ownWhatSkill = "Largen";
		}else if(transform.root.GetComponentInChildren<LevitationSkill>() != null) {
			ownLevitationSkill = transform.root.GetComponentInChildren<LevitationSkill>();
			ownWhatSkill = "Levitation";
		}else
			ownWhatSkill = "Nothing";
	}
	
	/// <summary>
	/// Chooses model pieces and smoke from three inputs: is_Destroy, bool2 (false when starting,
	/// true when ending) and the state of the cached skill. Every branch that shows No03 hides
	/// another set, and the ending branches hide No03 again. A value of ownWhatSkill that matches
	/// no case changes nothing.
	/// </summary>
	public void  CheckSkillState ( bool is_Destroy  ){
		switch (ownWhatSkill) {
			// CheckOwnSkill never assigns this value, so this branch runs only if ownWhatSkill is
			// set to it elsewhere.
			case "RotateShoot":
			if (is_Destroy == true && bool2 == true) {
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
				tankRenderer.tankBodyNo03.active = false;
				tankRenderer.tankGunNo03.active = false;
				tankRenderer.tankTurretNo03.active = false;
				
				tankRenderer.tankBodyNo01.active = true;
				tankRenderer.tankGunNo01.active = true;
				tankRenderer.tankTurretNo01.active = true;
			}
			break;
			
			case "Nothing":
			// With no other skill, an active skill reverts to No01 on both start and end calls,
			// and an inactive one switches to No03 unless this is a destroy call.
			if (bool2) {
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
				tankRenderer.tankBodyNo03.active = false;
				tankRenderer.tankGunNo03.active = false;
				tankRenderer.tankTurretNo03.active = false;
				
				tankRenderer.tankBodyNo01.active = true;
				tankRenderer.tankGunNo01.active = true;
				tankRenderer.tankTurretNo01.active = true;
			}else if (is_Destroy == false) {
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
				tankRenderer.tankBodyNo03.active = true;
				tankRenderer.tankGunNo03.active = true;
				tankRenderer.tankTurretNo03.active = true;
				
				tankRenderer.tankBodyNo01.active = false;
				tankRenderer.tankGunNo01.active = false;
				tankRenderer.tankTurretNo01.active = false;
			}
			break;
			
			case "Hide":
			if (is_Destroy == true) {
				if (bool2 == true) {
					// The Hide component's bool2 only decides whether smoke and sound play; the
					// model reverts to No01 either way.
					if (ownHideSkill.bool2 == false) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}else {
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
						
					}
				}
			}else{
				if (bool2 == false) {
					// When the Hide component's bool2 is true at start, nothing changes here, so
					// the No03 model is not shown.
					if (ownHideSkill.bool2 == false) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}
				}else{
					if (ownHideSkill.bool2 == false) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}else {
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}
				}
			}
			break;
			
			case "Minify":
			if (is_Destroy == true) {
				if (bool2 == true) {
					// STATE 1 uses the No01 set as the base. Any other STATE uses the No06 set
					// (body, second body part and turret) instead, both when hiding it at start
					// and when restoring it at end.
					if (ownMinifySkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}else{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo06.active = true;
						tankRenderer.tankBodyNo06_1.active = true;
						tankRenderer.tankTurretNo06.active = true;
						
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
					}
				}
			}else{
				if (bool2 == false) {
					if (ownMinifySkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}else{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						
						tankRenderer.tankBodyNo06.active = false;
						tankRenderer.tankBodyNo06_1.active = false;
						tankRenderer.tankTurretNo06.active = false;
					}
				}else{
					if (ownMinifySkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}else{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo06.active = true;
						tankRenderer.tankBodyNo06_1.active = true;
						tankRenderer.tankTurretNo06.active = true;
						
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
					}
				}
			}
			break;
			
			case "Largen":
			if (is_Destroy == true) {
				if (bool2 == true) {
					// Same pattern as Minify but with the No05 set; the end branch for STATE 1
					// also hides No05 along with No03.
					if (ownLargenSkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}else{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo05.active = true;
						tankRenderer.tankGunNo05.active = true;
						tankRenderer.tankTurretNo05.active = true;
						
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
					}
				}
			}else{
				if (bool2 == false) {
					if (ownLargenSkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}else{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						
						tankRenderer.tankBodyNo05.active = false;
						tankRenderer.tankGunNo05.active = false;
						tankRenderer.tankTurretNo05.active = false;
					}
				}else{
					if (ownLargenSkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo05.active = false;
						tankRenderer.tankGunNo05.active = false;
						tankRenderer.tankTurretNo05.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}else{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo05.active = true;
						tankRenderer.tankGunNo05.active = true;
						tankRenderer.tankTurretNo05.active = true;
						
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
					}
				}
			}
			break;
			
			case "Levitation":
			if (is_Destroy == true) {
				if (bool2 == true) {
					// For Levitation only STATE 1 changes anything; any other value leaves the
					// model as it is in all three cases.
					if (ownLevitationSkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}
				}
			}else{
				if (bool2 == false) {
					if (ownLevitationSkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}
				}else{
					if (ownLevitationSkill.STATE == 1) {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
						
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}
				}
			}
			break;
			
		
		}
	}
	
}
