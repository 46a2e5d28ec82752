/*
 * Turns touches on the owning player's tank into skill-button presses, menu actions and
 * turret-sensitivity changes. Each frame, Update raycasts every touch through raycamera and acts
 * on a release that follows a press on a collider tagged "skill". A skill fires only when its
 * cooldown flag is clear: the button is greyed and an RPC goes to every peer, where the matching
 * RPC method finds the button under this tank and sets its @bool. Update then checks each running
 * cooldown and restores the button's tint once it has expired.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Runtime.CompilerServices;

[Serializable]
public class RayTouchSkillButton : MonoBehaviour
{
	/// <summary>
	/// Camera whose screen rays pick the buttons; only colliders tagged "skill" count as buttons.
	/// </summary>
	public Camera raycamera;

	public Touchaddforce touchaddforce;

	public PlayerProperty playerProperty;

	public PlayerTankMenu playerTankMenu;

	public SceneControl sceneControl;

	/// <summary>
	/// The time/bool pairs track one skill each (1 Largen, 2 Minify, 3 SpeedUp, 4 GrenadeBomb, 5
	/// Levitation, 6 RotateShoot, 7 Hide): the time is Time.time when it fired, and the bool is
	/// true while it cools down.
	/// </summary>
	private float time1;

	public bool bool1;

	private float time2;

	public bool bool2;

	private float time3;

	public bool bool3;

	private float time4;

	public bool bool4;

	private float time5;

	public bool bool5;

	private float time6;

	public bool bool6;

	private float time7;

	public bool bool7;

	/// <summary>
	/// Cooldowns in whole seconds, compared against the seconds elapsed since each skill fired.
	/// </summary>
	public int largenCD;

	public int minifyCD;

	public int speedUpCD;

	public int grenadeBombCD;

	public int levitationCD;

	public int rotateShootCD;

	public int hideCD;

	/// <summary>
	/// One flag shared by all touches: a Began on any skill collider sets it, and an Ended is
	/// handled only while it is set, so a press on one button can be completed by releasing over
	/// another.
	/// </summary>
	public bool buttonTouchDownBool;

	public exSpriteFont sensitivity;

	public virtual void Awake()
	{
		// Only the owner's copy keeps running Update, so only local touches fire skills and send
		// RPCs.
		if (!GetComponent<NetworkView>().isMine) 
		{
			enabled = false;
		}
	}

	public virtual void Start()
	{
		// The sensitivity label is drawn through the main camera and starts at the stored turret
		// rotation speed.
		sensitivity.renderCamera = Camera.main;
		sensitivity.text = RuntimeServices.op_Addition(Player_Information.GetTurretRotationSpeed(), string.Empty);
	}

	public virtual void Update()
	{
		// While destroyed or respawning, touches are ignored, but the cooldown checks below still
		// run every frame.
		if ((playerProperty.STATE != playerProperty.DESTROY && playerProperty.STATE != playerProperty.RENASCENCE))
		{
			{
				int i = default(int);
				for (; i < Input.touchCount; i++)
				{
					Ray ray = raycamera.ScreenPointToRay(new Vector3(Input.touches[i].position.x, Input.touches[i].position.y, 0));
					RaycastHit hit = new RaycastHit();
					// A touch that hits no collider is skipped entirely, including its Ended
					// phase, so buttonTouchDownBool stays set.
					if (Physics.Raycast(ray, out hit))
					{
						if (Input.touches[i].phase == TouchPhase.Began && hit.collider.tag == "skill")
						{
							buttonTouchDownBool = true;
							touchaddforce.is_ClickButton = true;
						}
						
						// The hit does not have to be a skill here: releasing over any other
						// collider just clears the flag and does nothing else.
						if (Input.touches[i].phase == TouchPhase.Ended && buttonTouchDownBool)
						{
							buttonTouchDownBool = false;
							
							if (hit.collider.tag == "skill")
							{
								// Both names go into the RPCs, but the receiving methods use only
								// the collider name.
								string rootName = hit.collider.gameObject.transform.root.name;
								string colliderName = hit.collider.gameObject.name;
								touchaddforce.is_ClickButton = true;
								// The name checks and the component checks below are independent
								// ifs, so a single release runs every branch that matches.
								if (hit.collider.name == "Menu")
								{
									// Only the two local scenes pause; in the networked "Modern"
									// scene the game keeps running behind the menu.
									if (Application.loadedLevelName == "Modern Local" || Application.loadedLevelName == "RealTank_Modern")
									{
										Time.timeScale = 0;
									}
									
									playerTankMenu.ShowButtons();
								}
								
								if (hit.collider.name == "MainmenuButton")
								{
									if (Application.loadedLevelName == "Modern")
									{
										// The SceneControl is looked up at exit time and flagged
										// before the scene change so that it knows the exit was
										// chosen by the player.
										sceneControl = GameObject.Find("NetWork").GetComponent<SceneControl>();
										sceneControl.is_initiativeExitModern = true;
										Application.LoadLevel("EndMenu");
									}
									else if (Application.loadedLevelName == "Modern Local" || Application.loadedLevelName == "RealTank_Modern")
									{
										// The time scale is reset first because Menu may have set
										// it to 0, and it would otherwise stay 0 after the new
										// scene loads.
										Time.timeScale = 1;
										Application.LoadLevel("EndMenu Local");
									}
								}
								
								if (hit.collider.name == "ResumeButton")
								{
									Time.timeScale = 1;
									playerTankMenu.HideButtons();
								}
								
								// Speed moves in steps of one tenth: 0.5 becomes 5, then 4, then
								// 0.4. The 0.2 guard stops it at 0.1, because 0.2 goes to 0.1 and
								// 0.1 fails the guard.
								if (hit.collider.name == "Left" && (touchaddforce.playerPrefs_TurretRotationSpeed >= 0.2f))
								{
									int speedTenths = UnityBuiltins.parseInt(touchaddforce.playerPrefs_TurretRotationSpeed * 10);
									speedTenths--;
									touchaddforce.playerPrefs_TurretRotationSpeed = speedTenths * 0.1f;
									sensitivity.text = RuntimeServices.op_Addition(touchaddforce.playerPrefs_TurretRotationSpeed, string.Empty);
									// Each step is saved at once, and Start reads the saved value
									// back for the label.
									Player_Information.SetTurretRotationSpeed(touchaddforce.playerPrefs_TurretRotationSpeed);
								}
								
								// The 1.9 guard caps the speed at 2.0: 1.9 becomes 19, then 20,
								// then 2.0, and after that the guard fails.
								if (hit.collider.name == "Right" && (touchaddforce.playerPrefs_TurretRotationSpeed <= 1.9f))
								{
									int speedTenths = UnityBuiltins.parseInt(touchaddforce.playerPrefs_TurretRotationSpeed * 10);
									speedTenths++;
									touchaddforce.playerPrefs_TurretRotationSpeed = speedTenths * 0.1f;
									sensitivity.text = RuntimeServices.op_Addition(touchaddforce.playerPrefs_TurretRotationSpeed, string.Empty);
									Player_Information.SetTurretRotationSpeed(touchaddforce.playerPrefs_TurretRotationSpeed);
								}

								if (hit.collider.gameObject.GetComponent<LargenSkill>() != null)
								{
									// Once the flag is set, further releases on this button do
									// nothing until the cooldown check below clears it. Alpha 0.2
									// greys the button, and RPCMode.All runs the handler on this
									// machine as well.
									if (!bool1)
									{
										bool1 = true;
										time1 = Time.time;
										hit.collider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.2f));
										GetComponent<NetworkView>().RPC("RPCLargen", RPCMode.All, rootName, colliderName);
									}
								}
								
								if (hit.collider.gameObject.GetComponent<MinifySkill>() != null)
								{
									if (!bool2)
									{
										bool2 = true;
										time2 = Time.time;
										hit.collider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.2f));
										GetComponent<NetworkView>().RPC("RPCMinify", RPCMode.All, rootName, colliderName);
									}
								}
								
								if (hit.collider.gameObject.GetComponent<SpeedUp>() != null)
								{
									if (!bool3)
									{
										bool3 = true;
										time3 = Time.time;
										hit.collider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.2f));
										GetComponent<NetworkView>().RPC("RPCSpeedUp", RPCMode.All, rootName, colliderName);
									}
								}
								
								if (hit.collider.gameObject.GetComponent<GrenadeBomb>() != null)
								{
									if (!bool4)
									{
										bool4 = true;
										time4 = Time.time;
										hit.collider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.2f));
										// Grenade and rotate-shoot also send Network.player, so
										// each receiver can store which player fired them.
										GetComponent<NetworkView>().RPC("RPCGrenadeBomb", RPCMode.All, rootName, colliderName, Network.player);
									}
								}
								
								if (hit.collider.gameObject.GetComponent<LevitationSkill>() != null)
								{
									if (!bool5)
									{
										bool5 = true;
										time5 = Time.time;
										hit.collider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.2f));
										GetComponent<NetworkView>().RPC("RPCLevitation", RPCMode.All, rootName, colliderName);
									}
								}
								
								if (hit.collider.gameObject.GetComponent<RotateShootSkill>() != null)
								{
									if (!bool6)
									{
										bool6 = true;
										time6 = Time.time;
										hit.collider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.2f));
										GetComponent<NetworkView>().RPC("RPCRotateShoot", RPCMode.All, rootName, colliderName, Network.player);
									}
								}
								
								if (hit.collider.gameObject.GetComponent<Hide>() != null)
								{
									if (!bool7)
									{
										bool7 = true;
										time7 = Time.time;
										hit.collider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.2f));
										GetComponent<NetworkView>().RPC("RPCHide", RPCMode.All, rootName, colliderName);
									}
								}
							}
						}
					}
				}
			}
		}
		
		// Example: with largenCD 10 and a press at t=3, the flag clears on the first frame after
		// t=13 and the tint alpha returns to 0.5. The first child holding the component is the one
		// restored, and nothing is recolored if there is none.
		if( bool1 && Time.time - time1 > largenCD ){
			bool1 = false;
			if( GetComponentInChildren<LargenSkill>() != null ){
				GetComponentInChildren<LargenSkill>().gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
		
		if( bool2 && Time.time -time2 > minifyCD ){
			bool2 = false;
			if( GetComponentInChildren<MinifySkill>() != null ){
				GetComponentInChildren<MinifySkill>().gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
		
		if( bool3 && Time.time -time3 > speedUpCD ){
			bool3 = false;
			if( GetComponentInChildren<SpeedUp>() != null ){
				GetComponentInChildren<SpeedUp>().gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
		
		if( bool4 && Time.time -time4 > grenadeBombCD ){
			bool4 = false;
			if( GetComponentInChildren<GrenadeBomb>() != null ){
				GetComponentInChildren<GrenadeBomb>().gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
		
		if( bool5 && Time.time -time5 > levitationCD ){
			bool5 = false;
			if( GetComponentInChildren<LevitationSkill>() != null ){
				GetComponentInChildren<LevitationSkill>().gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
		
		if( bool6 && Time.time -time6 > rotateShootCD ){
			bool6 = false;
			if( GetComponentInChildren<RotateShootSkill>() != null ){
				GetComponentInChildren<RotateShootSkill>().gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
		
		if( bool7 && Time.time -time7 > hideCD ){
			bool7 = false;
			if( GetComponentInChildren<Hide>() != null ){
				GetComponentInChildren<Hide>().gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
	}

	[RPC]
	public virtual void RPCMinify(string rootname, string collidername)
	{
		transform.Find(RuntimeServices.op_Addition("TankUp/TurretPoint/Main Camera/", collidername)).GetComponent<MinifySkill>().@bool = true;
	}

	[RPC]
	public virtual void RPCLargen(string rootname, string collidername)
	{
		transform.Find(RuntimeServices.op_Addition("TankUp/TurretPoint/Main Camera/", collidername)).GetComponent<LargenSkill>().@bool = true;
	}
	
	[RPC]
	public virtual void RPCSpeedUp(string rootname, string collidername)
	{
		transform.Find(RuntimeServices.op_Addition("TankUp/TurretPoint/Main Camera/", collidername)).GetComponent<SpeedUp>().@bool = true;
	}
	
	[RPC]
	public virtual void RPCLevitation(string rootname, string collidername)
	{
		transform.Find(RuntimeServices.op_Addition("TankUp/TurretPoint/Main Camera/", collidername)).GetComponent<LevitationSkill>().@bool = true;
	}
	
	[RPC]
	public virtual void RPCHide(string rootname, string collidername)
	{
		transform.Find(RuntimeServices.op_Addition("TankUp/TurretPoint/Main Camera/", collidername)).GetComponent<Hide>().@bool = true;
	}
	
	[RPC]
	public virtual void RPCRotateShoot(string rootname, string collidername, NetworkPlayer info)
	{
		// The sender is stored with the flag so the skill knows which player fired it.
		RotateShootSkill skillRotateShoot = transform.Find(RuntimeServices.op_Addition("TankUp/TurretPoint/Main Camera/", collidername)).GetComponent<RotateShootSkill>();
		skillRotateShoot.@bool = true;
		skillRotateShoot.sender = info;
	}
	
	[RPC]
	public virtual void RPCGrenadeBomb(string rootname, string collidername, NetworkPlayer info)
	{
		GrenadeBomb grenadeBomb = transform.Find(RuntimeServices.op_Addition("TankUp/TurretPoint/Main Camera/", collidername)).GetComponent<GrenadeBomb>();
		grenadeBomb.@bool = true;
		grenadeBomb.sender = info;
	}
}
