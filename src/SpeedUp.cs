/*
 * Runs a five-second speed boost when @bool is raised. Update multiplies the tank speed on
 * touchaddforce, spawns an effect under speedUpEffectPoint and adapts it to the owned skill. On
 * expiry or OnDestroy, speed returns to playerproperty.spd and the effect is removed; it is also
 * removed once the player reaches DESTROY.
 */
using UnityEngine;

[System.Serializable]
public class SpeedUp : MonoBehaviour {
	
	public PlayerProperty					playerproperty;
	public Touchaddforce					touchaddforce;
	public PlayerTankObjControl			playerTankObjControl;
	/// <summary>
	/// Time.time when the current boost started.
	/// </summary>
	public float							time;
	/// <summary>
	/// Raising it starts a boost; Update clears it in the frame it is handled.
	/// </summary>
	public bool							@bool;
	/// <summary>
	/// True while a boost is running.
	/// </summary>
	public bool							bool2;
	public Transform						speedUpEffectPoint;
	public GameObject						speedUpEffectObj;
	
	public Hide								ownHideSkill;
	public LargenSkill						ownLargenSkill;
	public MinifySkill						ownMinifySkill;
	public LevitationSkill					ownLevitationSkill;
	
	public string							ownWhatSkill;
	
	public virtual void Update () {
		
		if ( @bool ) {
			time									= Time.time;
			@bool									= false;
			bool2									= true;
			
			touchaddforce.is_speedup				= true;
			
			// The int cast truncates: spd 7 gives 17.5, stored as 17.
			touchaddforce.tankspd					= (int)( playerproperty.spd * 2.5f );
			
			speedUpEffectObj						= (GameObject)Instantiate ( playerTankObjControl.speedUpEffect, speedUpEffectPoint.position, speedUpEffectPoint.rotation );
			speedUpEffectObj.name					= "SpeedUpEffect";
			speedUpEffectObj.transform.parent		= speedUpEffectPoint;
			
			// The skill search runs only while no skill reference is set, so later boosts reuse
			// the first result.
			if ( !ownHideSkill && !ownLargenSkill && !ownMinifySkill && !ownLevitationSkill ) {
				CheckOwnSkill();
			}
			
			CheckSkillState();
		}
		
		// Also checked in the start frame, where elapsed time is 0, so a boost lasts at least 5
		// seconds.
		if ( bool2 && Time.time - time >= 5 ) {
			touchaddforce.tankspd				= playerproperty.spd;
			touchaddforce.is_speedup			= false;
			bool2								= false;
			
			if ( speedUpEffectObj )
				Destroy ( speedUpEffectObj );
		}
		
		if ( speedUpEffectObj && playerproperty.STATE == playerproperty.DESTROY ) {
			Destroy ( speedUpEffectObj );
		}
	}
	
	public virtual void OnDestroy () {
		
		touchaddforce.tankspd						= playerproperty.spd;
		touchaddforce.is_speedup					= false;

		if ( speedUpEffectObj )
			Destroy ( speedUpEffectObj );
	}
	
	/// <summary>
	/// Searches the whole hierarchy from the root and keeps only the first match, in the order
	/// Hide, Largen, Minify, Levitation; with no match, ownWhatSkill stays unchanged.
	/// </summary>
	public virtual void CheckOwnSkill () {
		if ( transform.root.GetComponentInChildren<Hide>() ) {
			
			ownHideSkill							= transform.root.GetComponentInChildren<Hide>();
						
			ownWhatSkill							= "Hide";
		}
		
		else if ( transform.root.GetComponentInChildren<LargenSkill>() ) {
			
			ownLargenSkill							= transform.root.GetComponentInChildren<LargenSkill>();
			
			ownWhatSkill							= "Largen";
		}
		
		else if ( transform.root.GetComponentInChildren<MinifySkill>() ) {
			
			ownMinifySkill							= transform.root.GetComponentInChildren<MinifySkill>();
			
			ownWhatSkill							= "Minify";
		}
		
		else if ( transform.root.GetComponentInChildren<LevitationSkill>() ) {
			
			ownLevitationSkill						= transform.root.GetComponentInChildren<LevitationSkill>();
			
			ownWhatSkill							= "Levitation";
		}
	}
	
	/// <summary>
	/// Called only right after the effect spawns, so it reflects each skill's state at that moment
	/// only.
	/// </summary>
	public virtual void CheckSkillState () {

		switch ( ownWhatSkill ) {
			
		case "Hide":
			if ( ownHideSkill.bool2 == true ) {
				var speedUpEffectRendererList	= speedUpEffectObj.GetComponentsInChildren<Renderer>();
				
				foreach ( Renderer renderer in speedUpEffectRendererList ) {
					renderer.enabled	= false;
				}
			}
			break;
		
		case "Largen":
			if ( ownLargenSkill.STATE == 2 && speedUpEffectObj != null ) {
				Destroy ( speedUpEffectObj );
			}
			break;
		
		case "Minify":
			if ( ownMinifySkill.STATE == 2 ) {
				speedUpEffectObj.transform.localScale	= new Vector3 ( 1, 1, 1 );
			}
			break;
		
		case "Levitation":
				if ( ownLevitationSkill.STATE == 2 ) {
					var speedUpEffectRendererList	= speedUpEffectObj.GetComponentsInChildren<Renderer>();
				
					foreach ( Renderer renderer in speedUpEffectRendererList ) {
						renderer.enabled	= false;
					}
				}
			break;
		}
	}
}
