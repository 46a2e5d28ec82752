/*
 * Holds a networked tank's stats and runs its life cycle as a state machine that Update dispatches
 * on STATE every frame. Start scales the stats by the owner's level and sends them through the
 * SetTankInformation RPC, so every copy of the tank receives the same values. CheckHP polls hp; at
 * zero it starts the death sequence. DESTROY hides the tank after one second, and RENASCENCE
 * returns the owner's tank to its spawn point and shows it again after the death-punishment delay.
 * The timed states share time and @bool: @bool true means the next call is that state's first
 * frame, and each timed state sets it back to true before it leaves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerProperty : MonoBehaviour
{
	public BatterScore batterScore;
	public PlayerDeathPunishment playerDeathPunishment;
	public BatterMessage batterMessage;
	public CheckPlayerProperty checkPlayerProperty;
	public TankRenderer tankRenderer;
	public BloodVolumeWithPlayer bloodVolume;
	public Touchaddforce touchaddforce;
	public PlayerEquip playerEquip;
	public GameObject bornPoint;
	public GameObject tankdowncollider;
	public string playerteam=string.Empty;
	public string playername=string.Empty;
	public int playerID;
	public int tankNumber;
	public int playerLevel;
	/// <summary>
	/// Objects whose renderers DESTROY hides and RENASCENCE shows again; filled on entering DESTROY
	/// and cleared at the end of RENASCENCE.
	/// </summary>
	public ArrayList obj_arr=new ArrayList();
	public int Max_hp=100;
	public int original_hp=100;
	public int hp=100;
	public int atk=40;
	public int spd=70;
	public int def;
	/// <summary>
	/// STATE starts at 0, which equals NORMAL's default of 0.
	/// </summary>
	public int STATE;
	public int NORMAL;
	public int SLOW=1;
	public int FREEZE=2;
	public int DESTROY=3;
	public int RENASCENCE=4;
	public string whoLastHit;
	float time;
	bool @bool;
	
	public void Start()
	{
		// Starts one second after spawn and repeats every 0.5 seconds, on every copy of the tank
		// and not just the owner's.
		InvokeRepeating("CheckHP",1,0.5f);
		
		batterScore=GameObject.Find("NetWork").GetComponent<BatterScore>();
		
		if(networkView.isMine)
		{
			playername=Player_Information.GetPlayerName();
			gameObject.name=playername;
		
			playerLevel=Player_Information.GetLevel();
			// With the default values, a level 10 player gets Max_hp 100+50=150, atk 40+20=60 and
			// spd 70+10=80.
			Max_hp=Max_hp+playerLevel*5;
			atk=atk+playerLevel*2;
			spd=spd+playerLevel*1;
			original_hp=Max_hp;
			hp=Max_hp;
			checkPlayerProperty.SetHp(hp);
		
			// The receiving SetTankInformation also sets hp to max_hp, and it puts the speed into
			// touchaddforce.tankspd rather than into spd.
			networkView.RPC("SetTankInformation",RPCMode.All,playerteam,playername,Max_hp,atk,spd,playerID);
		
			batterScore.localPlayerTeam=playerteam;
			batterScore.usingTankNum=tankNumber;
		}
		
		// Resets the hull, gun and turret angles, with the turret turned -180 degrees about y.
		touchaddforce.transform.localEulerAngles=Vector3.zero;
		touchaddforce.turretX=Vector3.zero;
		touchaddforce.gun.transform.localEulerAngles=Vector3.zero;
		touchaddforce.tankturret_updown.transform.localEulerAngles=Vector3.zero;
		touchaddforce.tankturret.transform.localEulerAngles=new Vector3(0,-180,0);

		@bool=true;

		if(networkView.isMine)
		{
			checkPlayerProperty.SetOldAtk(atk);
			checkPlayerProperty.SetOldSpd(spd);
			// Begins after five seconds and repeats every three seconds, on the owner's copy only;
			// the atk and spd it checks against were recorded just above.
			InvokeRepeating("FanZhuoBi",5,3);
		}
	}
	
	public void Update(){
		
		if(STATE==NORMAL)
			Normal();
		else if(STATE==SLOW)
			Slow();
		else if(STATE==FREEZE)
			Freeze();
		else if(STATE==DESTROY)
			Destroy();
		else if(STATE==RENASCENCE)
			Renascence();
		
	}
	
	public void Normal()
	{
		
	}
	
	public void Slow()
	{
		if (@bool)
		{
			@bool=false;
			time = Time.time;
		}
		
		// Leaves the state five seconds after its first frame; Freeze uses the same timing.
		if ((Time.time - time) > 5)
		{
			@bool = true;
			STATE = NORMAL;
		}
	}
	
	public void Freeze()
	{
		if (@bool)
		{
			@bool=false;
			time = Time.time;
		}
		
		if ((Time.time - time) > 5)
		{
			@bool = true;
			STATE = NORMAL;
		}
	}
	
	public GameObject boom;
	
	public void Destroy()
	{
		// hp is set back to full on every frame in this state, so it stays full for the whole
		// death sequence.
		Max_hp=original_hp;
		hp=Max_hp;
		if(networkView.isMine)
			checkPlayerProperty.SetOldHp(hp);
		
		if (@bool)
		{
    		@bool = false;
			time = Time.time;
		
			if(playerEquip.grenade_emitter!=null) //加入手榴彈的已消除物件
			{
				Renderer[] objRenderers=playerEquip.grenade_emitter.GetComponentsInChildren<Renderer>();
	
				foreach(Renderer objRenderer in objRenderers)
				{
					obj_arr.Add(objRenderer.gameObject);
				}
			}
		
			obj_arr.Add(transform.root.Find("TankDown/Blood Volume With Player/Background").gameObject);
			obj_arr.Add(transform.root.Find("TankDown/Blood Volume With Player/Left/Texture").gameObject);
			obj_arr.Add(transform.root.Find("TankDown/Blood Volume With Player/PlayerName").gameObject);

			Vector3 tankdowncollider_localPosition=tankdowncollider.transform.localPosition;
			// Raising the collider to y=100 keeps it away from the tank until RENASCENCE puts it
			// back at y=1.
			tankdowncollider_localPosition.y=100;
			tankdowncollider.transform.localPosition=tankdowncollider_localPosition;
		}

		// One second after entering, hides the collected objects and the tank's own renderers;
		// null entries in obj_arr are skipped.
		if ((Time.time - time) > 1)
		{
			foreach(GameObject obj in obj_arr)
            {
				if(obj!=null)
               {
					obj.renderer.enabled=false;
				}
			}

			foreach(Renderer oldrenderer in tankRenderer.tankRendererArray)
			{
					oldrenderer.enabled=false;
			}
			
			@bool=true;
			
			STATE=RENASCENCE;
		}
	}
	
	public void Renascence()
	{
		Max_hp=original_hp;
		hp=Max_hp;
		if(networkView.isMine)
			checkPlayerProperty.SetOldHp(hp);
		
		touchaddforce.transform.localEulerAngles=Vector3.zero;
		touchaddforce.turretX=Vector3.zero;
		touchaddforce.gun.transform.localEulerAngles=Vector3.zero;
		touchaddforce.tankturret_updown.transform.localEulerAngles=Vector3.zero;
		touchaddforce.tankturret.transform.localEulerAngles=new Vector3(0,-180,0);
		
		if (@bool)
		{
    		@bool = false;
			time = Time.time;
			batterMessage.is_Death=true;
			
			if(networkView.isMine)
			{
				// Only the owner's copy moves to the spawn point and stops its rigidbody; every
				// copy then redraws its health bar through ResetBloodVolume.
				transform.position=bornPoint.transform.position;
				transform.rotation=bornPoint.transform.rotation;
	
				rigidbody.angularVelocity=Vector3.zero;
				rigidbody.velocity=Vector3.zero;
				networkView.RPC("ResetBloodVolume",RPCMode.All);
			}
		}
		
		// The tank reappears one second plus playerDeathPunishment.time after this state's first
		// frame; a punishment time of 3 shows it again after 4 seconds.
		if ((Time.time - time) > (1+playerDeathPunishment.time))
		{
			foreach(GameObject obj in obj_arr)
            {
				if(obj!=null)
				{
					obj.renderer.enabled=true;
				}
			}
			
			foreach(Renderer oldrenderer in tankRenderer.tankRendererArray)
			{
					oldrenderer.enabled=true;
			}
			
			Vector3 tankdowncollider_localPosition=tankdowncollider.transform.localPosition;
			tankdowncollider_localPosition.y=1;
			tankdowncollider.transform.localPosition=tankdowncollider_localPosition;

			@bool=true;
			
			obj_arr.Clear();
			
			STATE=NORMAL;
		}
	}
	
	public void CheckHP()
	{
		// Runs on every copy; hp is refilled at once, and DESTROY and RENASCENCE keep it full
		// until the tank is back to NORMAL.
		if(hp<=0){
			
			Max_hp=original_hp;
			hp=Max_hp;
			if(networkView.isMine)
				checkPlayerProperty.SetOldHp(hp);
			
			playerDeathPunishment.PunishmentTime();
			time = Time.time;
			
			Instantiate(boom,transform.position,transform.rotation);
			
			if(networkView.isMine)
			{
				// AllBuffered keeps the death record for clients that join later, while the kill
				// message is sent to the current clients only.
				batterScore.networkView.RPC("RPCPlayerIsDeath",RPCMode.AllBuffered,playerID,whoLastHit,40);
				batterMessage.networkView.RPC("WhoKillWho",RPCMode.All,whoLastHit,playername,playerteam);
			}
			STATE=DESTROY;
			
			if(Application.loadedLevelName=="RealTank_Modern")
				gameObject.GetComponentInChildren<RealTankSceneControl>().PlayerIsDeath();
		}
	}

	public void FanZhuoBi()
	{			
		checkPlayerProperty.AtkCheck(atk);
		checkPlayerProperty.SpdCheck(spd);
	}
    
    /// <summary>
    /// Applied on all copies, so each one takes the name, team, stats and full hp that the owner
    /// computed.
    /// </summary>
    [RPC]
	public void SetTankInformation(string team,string name,int max_hp,int tankatk,int tankspd,int id)
	{
		this.playerteam=team;
		this.playername=name;
		this.Max_hp=max_hp;
		this.original_hp=max_hp;
		this.atk=tankatk;
		this.playerID=id;
		touchaddforce.tankspd=tankspd;
		gameObject.name=name;
		hp=max_hp;
	}
	
	[RPC]
	public void ResetBloodVolume()
	{
		bloodVolume.UpdateBlood(Max_hp,hp);
	}
}
