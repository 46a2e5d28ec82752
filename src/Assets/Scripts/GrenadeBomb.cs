/*
 * Fires a timed burst of paired grenades from left and right muzzle points and hands the grenade
 * skill back to PlayerEquip. Setting @bool from outside starts the burst. Update then fires both
 * sides about every 0.05 seconds, raising grenade_spd by 50 before each pair, and stops once the
 * speed reaches 800. The owning instance uses OpenFire_*, which also plays the fire sound, while
 * other copies use NetworkOpenFire_*, which flag their grenades as network ones. Start's poll and
 * OnDestroy both set has_grenadeskill.
 */
using UnityEngine;

[System.Serializable]
public class GrenadeBomb : MonoBehaviour {
	
	public PlayerProperty playerproperty;
	public Touchaddforce touchaddforce;			//判断是否变大变小
	public PlayerEquip playerequip;				//用于恢复技能
	public PlayerTankSound playerTankSound;		//开火声音
	
	public GameObject grenade;
	public Transform firepoint;				//用于角度的
	public GameObject grenade_emitter;		//发射器
	public GameObject	grenade_left;			//左边发射点
	public GameObject grenade_right;			//右边发射点
	/// <summary>
	/// Force scale for each grenade. Update raises it during a burst and then resets it to 500, so
	/// an inspector value other than 500 only holds for the first burst: starting at 600 gives four
	/// pairs, at 650 to 800.
	/// </summary>
	public int grenade_spd = 500;				//子弹速度
	public NetworkPlayer sender;			//记录是由谁发射的子弹
	
	/// <summary>
	/// Time of the last volley, compared against Time.time to space volleys.
	/// </summary>
	public float time;
	/// <summary>
	/// Burst trigger. Nothing in this class sets it true, and Update clears it when the burst ends.
	/// </summary>
	public bool @bool = false;
	
	void Start()
	{
		// Polls once a second from the first frame. CheckTime cancels the repeat itself once it
		// succeeds.
		InvokeRepeating("CheckTime", 0, 1);
	}
	
	public void CheckTime()
	{
		// Measured from level load, not from this component's start, so a component created after
		// the first 3 seconds restores the skill on its first poll.
		if(Time.timeSinceLevelLoad > 3)
		{
			playerequip.has_grenadeskill = true;
			CancelInvoke ("CheckTime");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(@bool == true)			//必须连续按鼠标左键激活连发功能
		{
			// Muzzle points are looked up under the tank's root on first use if unassigned. Both
			// paths must exist, since .gameObject is read straight from the Find result.
			if(grenade_left == null || grenade_right == null)
			{
				grenade_left = transform.root.Find("TankUp/Gun/grenade_emitter/grenade_left/grenade_left_Point").gameObject;
				grenade_right = transform.root.Find("TankUp/Gun/grenade_emitter/grenade_right/grenade_right_Point").gameObject;
			}
			// Checked once per frame, so at low frame rates there is at most one volley per frame.
			if(Time.time - time > 0.05f)
			{
				time = Time.time;
				// Speed rises before firing. From 500 the pairs go out at 550, 600, 650, 700, 750
				// and 800, six pairs in all, and the check below then resets the speed to 500.
				grenade_spd = grenade_spd+50;
				// Only the owning view plays the fire sound. Remote copies spawn their own local
				// grenades flagged is_network.
				if(networkView.isMine)
				{
					OpenFire_Left();
					OpenFire_Right();
				}
				else
				{
					NetworkOpenFire_Left();
					NetworkOpenFire_Right();
				}
			}
			if(grenade_spd >= 800)				//等于800的时候恢复初始速度，然后取消连发功能
			{
				grenade_spd = 500;
				@bool = false;
			}
		}
	}
		
	public virtual void OpenFire_Left () {
		playerTankSound.OpenFireSound();
		GameObject bullet_clone=null;
		// The grenade spawns at the left point's position but takes its rotation from firepoint.
		// Its push direction comes from the left point's forward axis.
		bullet_clone=GameObject.Instantiate(grenade,grenade_left.transform.position,firepoint.rotation)as GameObject;
		
		// Damage precedence: largen gives a flat 250 regardless of atk. Otherwise minify gives 75%
		// of atk, truncated (atk 33 gives 24). Otherwise the grenade gets plain atk.
		if(touchaddforce.is_largen)							//变大技能 子弹伤害加成
			bullet_clone.GetComponent<GrenadeProperty>().damage = 250;
		else if(touchaddforce.is_minify)						//变小技能 子弹伤害减少
			bullet_clone.GetComponent<GrenadeProperty>().damage = (int)(playerproperty.atk*0.75f);
		else
			bullet_clone.GetComponent<GrenadeProperty>().damage = playerproperty.atk;
		bullet_clone.GetComponent<GrenadeProperty>().tankname = playerproperty.playername;
		bullet_clone.GetComponent<GrenadeProperty>().team = playerproperty.playerteam;
		bullet_clone.GetComponent<GrenadeProperty>().is_player = true;
		bullet_clone.GetComponent<GrenadeProperty>().sender = sender;
		bullet_clone.GetComponent<GrenadeProperty>().playerTank = touchaddforce.playerCollider;
		// Uses the default ForceMode, scaled by the current burst speed, so later pairs in a burst
		// are pushed harder.
		bullet_clone.rigidbody.AddForce(grenade_left.transform.TransformDirection(new Vector3(0,0,1))*grenade_spd);
	}
	
	public virtual void OpenFire_Right () {
		playerTankSound.OpenFireSound();
		GameObject bullet_clone=null;
		// Same as the left side, but spawned at and pushed along grenade_right.
		bullet_clone=GameObject.Instantiate(grenade,grenade_right.transform.position,firepoint.rotation)as GameObject;
		
		if(touchaddforce.is_largen)							//变大技能 子弹伤害加成
			bullet_clone.GetComponent<GrenadeProperty>().damage = 250;
		else if(touchaddforce.is_minify)						//变小技能 子弹伤害减少
			bullet_clone.GetComponent<GrenadeProperty>().damage = (int)(playerproperty.atk*0.75f);
		else
			bullet_clone.GetComponent<GrenadeProperty>().damage = playerproperty.atk;
		bullet_clone.GetComponent<GrenadeProperty>().tankname = playerproperty.playername;
		bullet_clone.GetComponent<GrenadeProperty>().team = playerproperty.playerteam;
		bullet_clone.GetComponent<GrenadeProperty>().is_player = true;
		bullet_clone.GetComponent<GrenadeProperty>().sender = sender;
		bullet_clone.GetComponent<GrenadeProperty>().playerTank = touchaddforce.playerCollider;
		bullet_clone.rigidbody.AddForce(grenade_right.transform.TransformDirection(new Vector3(0,0,1))*grenade_spd);
	}
	
	/// <summary>
	/// Returns the grenade skill whenever this component or its object is destroyed, independent of
	/// the CheckTime poll.
	/// </summary>
	public virtual void OnDestroy()
	{
		playerequip.has_grenadeskill = true;					//重发技能后才可以继续发射
	}
	
	public virtual void NetworkOpenFire_Left () {
		GameObject bullet_clone=null;
		bullet_clone=GameObject.Instantiate(grenade,grenade_left.transform.position,firepoint.rotation)as GameObject;
		
		if(touchaddforce.is_largen)							//变大技能 子弹伤害加成
			bullet_clone.GetComponent<GrenadeProperty>().damage = 250;
		else if(touchaddforce.is_minify)						//变小技能 子弹伤害减少
			bullet_clone.GetComponent<GrenadeProperty>().damage = (int)(playerproperty.atk*0.75f);
		else
			bullet_clone.GetComponent<GrenadeProperty>().damage = playerproperty.atk;
		bullet_clone.GetComponent<GrenadeProperty>().tankname = playerproperty.playername;
		bullet_clone.GetComponent<GrenadeProperty>().team = playerproperty.playerteam;
		// Differs from OpenFire_Left only in setting is_network and playing no sound.
		bullet_clone.GetComponent<GrenadeProperty>().is_network = true;
		bullet_clone.GetComponent<GrenadeProperty>().is_player = true;
		bullet_clone.GetComponent<GrenadeProperty>().sender = sender;
		bullet_clone.GetComponent<GrenadeProperty>().playerTank = touchaddforce.playerCollider;
		bullet_clone.rigidbody.AddForce(grenade_left.transform.TransformDirection(new Vector3(0,0,1))*grenade_spd);
	}
	
	public virtual void NetworkOpenFire_Right () {
		GameObject bullet_clone=null;
		bullet_clone=GameObject.Instantiate(grenade,grenade_right.transform.position,firepoint.rotation)as GameObject;
		
		if(touchaddforce.is_largen)							//变大技能 子弹伤害加成
			bullet_clone.GetComponent<GrenadeProperty>().damage = 250;
		else if(touchaddforce.is_minify)						//变小技能 子弹伤害减少
			bullet_clone.GetComponent<GrenadeProperty>().damage = (int)(playerproperty.atk*0.75f);
		else
			bullet_clone.GetComponent<GrenadeProperty>().damage = playerproperty.atk;
		bullet_clone.GetComponent<GrenadeProperty>().tankname = playerproperty.playername;
		bullet_clone.GetComponent<GrenadeProperty>().team = playerproperty.playerteam;
		bullet_clone.GetComponent<GrenadeProperty>().is_network = true;
		bullet_clone.GetComponent<GrenadeProperty>().is_player = true;
		bullet_clone.GetComponent<GrenadeProperty>().sender = sender;
		bullet_clone.GetComponent<GrenadeProperty>().playerTank = touchaddforce.playerCollider;
		bullet_clone.rigidbody.AddForce(grenade_right.transform.TransformDirection(new Vector3(0,0,1))*grenade_spd);
	}
}
