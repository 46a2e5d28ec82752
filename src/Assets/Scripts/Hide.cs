/*
 * Runs a three-second invisibility for the tank whose root holds this component. Setting @bool
 * starts it: Update stamps the time, looks up the tank's other skill and plays the white smoke
 * through CheckSkillState. It then hides the emitter, speed-up effect, health bar and tank body
 * renderers, and on two named levels moves the lower collider to local y 100. bool2 marks the
 * hidden state. After 3 seconds Update restores everything and calls CheckSkillState again, which
 * may swap the body model. OnDestroy performs the same restore, followed by CheckSkillState(true).
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Hide : MonoBehaviour {
	
	public PlayerProperty playerproperty;
	public Touchaddforce touchaddforce;			//记录玩家是否变大变小
	public PlayerTankSound playerTankSound;		//开火声音
	public TankRenderer tankRenderer;
	public PlayerEquip playerEquip;
	public GameObject whiteSmoke;				//节省玩家可视性 的 气体
	public GameObject grenade_emitter;			//炮口
	public GameObject speedUpEffect;			//加速效果
	/// <summary>
	/// Objects whose renderer is switched off for the current hide. It is filled on entry,
	/// re-enabled and cleared on exit, and null entries are skipped.
	/// </summary>
	public ArrayList obj_arr = new ArrayList();
	/// <summary>
	/// Start of the current hide, used for the 3-second limit.
	/// </summary>
	public float time;
	/// <summary>
	/// Start request, consumed on the next Update. Nothing in this class sets it true.
	/// </summary>
	public bool @bool = false;
	/// <summary>
	/// True while hidden. CheckSkillState reads it to tell the entry call (false) from the exit
	/// call (true).
	/// </summary>
	public bool bool2 = false;
#region 记录玩家目前的技能
	public MinifySkill ownMinifySkill;
	public LargenSkill ownLargenSkill;
	public LevitationSkill ownLevitationSkill;
	public RotateShootSkill ownRotateShootSkill;
	/// <summary>
	/// Holds Minify, Largen, Levitation, RotateShoot or Nothing as set by CheckOwnSkill, and
	/// selects the case in CheckSkillState.
	/// </summary>
	public string ownWhatSkill;
#endregion
	
	// Update is called once per frame
	void Update () {
		if(@bool == true)
		{
			time = Time.time;
			// The lookup runs only while all four skill fields are null. A found skill is
			// therefore cached for later hides, while a Nothing result is searched again each
			// time.
			if(ownLargenSkill == null && ownMinifySkill == null && ownLevitationSkill == null && ownRotateShootSkill == null)		//查询变大或变小技能
				CheckOwnSkill();
			// Called before bool2 is set, so every skill case takes its not-hidden branch here.
			// Entry produces smoke only, never a model swap.
			CheckSkillState(false);
			@bool = false;
			bool2 = true;
			
			if(playerEquip.grenade_emitter != null)		//隐身技能
			{
				// GetComponentsInChildren without includeInactive skips inactive children, so only
				// active emitter parts are recorded and later re-enabled.
				Renderer[] rendererarr = playerEquip.grenade_emitter.GetComponentsInChildren<Renderer>();
				foreach(Renderer r in rendererarr)
				{
					obj_arr.Add(r.gameObject);
				}
			}
			// The effect is found by path once and cached. If it is missing, both the hide and
			// restore steps for it are skipped.
			if(speedUpEffect == null && transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)		//隐身时 去掉加速气体
				speedUpEffect = transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
			if(speedUpEffect != null)
			{
				Renderer[] speedUpEffectRendererList = speedUpEffect.GetComponentsInChildren<Renderer>();
				foreach(Renderer renderer in speedUpEffectRendererList)
				{
					renderer.enabled = false;
				}
			}
			// These three health-bar paths must exist, since .gameObject is read straight from
			// Find.
			obj_arr.Add(transform.root.Find("TankDown/Blood Volume With Player/Background").gameObject);
			obj_arr.Add(transform.root.Find("TankDown/Blood Volume With Player/Left/Texture").gameObject);
			obj_arr.Add(transform.root.Find("TankDown/Blood Volume With Player/PlayerName").gameObject);
			// The body renderers are switched off inside this loop, once per entry. obj_arr always
			// holds at least the three health-bar objects here, so this always runs.
			foreach(GameObject t in obj_arr)													//关闭车身所有的渲染属性
			{
				if(t != null)
					t.renderer.enabled = false;
				foreach(Renderer r in tankRenderer.tankRendererArray)
					r.enabled = false;

			}
			// Level names must match exactly. On any other level the collider is not moved.
			if(Application.loadedLevelName == "Modern Local" || Application.loadedLevelName == "RealTank_Modern")		//在modern地图没有外部属性 关闭车身后 车身的判定属性下沉
			{
				Vector3 temppos = playerproperty.tankdowncollider.transform.localPosition;
				// Moves the lower collider to local y 100 while hidden. Exit and OnDestroy write 1
				// back rather than the earlier y, so a collider that started elsewhere ends at
				// local y 1.
				temppos.y = 100;
				playerproperty.tankdowncollider.transform.localPosition = temppos;
			}
		}
		if(bool2 == true)
		{
			// Checked every frame while hidden. A hide started at 10.0 s is restored on the first
			// frame at or after 13.0 s.
			if(Time.time - time >= 3)		//过了3秒 打开车身所有渲染属性
			{
				foreach(GameObject t in obj_arr)
				{
					if(t != null)
						t.renderer.enabled = true;
				}
				foreach(Renderer r in tankRenderer.tankRendererArray)
					r.enabled = true;
				if(speedUpEffect == null && transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)
					speedUpEffect = transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
				if(speedUpEffect != null)
				{
					Renderer[] speedUpEffectRendererList = speedUpEffect.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in speedUpEffectRendererList)
					{
						renderer.enabled = true;
					}
				}
				if(ownLargenSkill == null && ownMinifySkill == null && ownLevitationSkill == null && ownRotateShootSkill == null)		//查询变大或变小技能
					CheckOwnSkill();
				// Called while bool2 is still true, so the skill cases take their hidden branch,
				// which may swap the body model depending on the skill's state.
				CheckSkillState(false);
				// Clearing here means a later OnDestroy only re-enables the body array and effect,
				// not entries from an earlier hide.
				obj_arr.Clear();
				// Reset only after CheckSkillState. Resetting it first would turn the exit call
				// into an entry-style, smoke-only call.
				bool2 = false;
				if(Application.loadedLevelName == "Modern Local" || Application.loadedLevelName == "RealTank_Modern")		//还原车身判定点
				{
					Vector3 temppos = playerproperty.tankdowncollider.transform.localPosition;
					temppos.y = 1;
					playerproperty.tankdowncollider.transform.localPosition = temppos;
				}
			}
		}
	}
	
	/// <summary>
	/// Restores visibility whether or not a hide is running, then calls CheckSkillState(true).
	/// Every case there acts on destroy only if bool2 is still true, so smoke and any model swap
	/// happen only when the hide is cut off mid-way.
	/// </summary>
	public virtual void OnDestroy()
	{
		foreach(GameObject t in obj_arr)
		{
			if(t != null)
				t.renderer.enabled = true;
		}
		foreach(Renderer r in tankRenderer.tankRendererArray)
			r.enabled = true;
		if(speedUpEffect == null && transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)
			speedUpEffect = transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
		if(speedUpEffect != null)
		{
			Renderer[] speedUpEffectRendererList = speedUpEffect.GetComponentsInChildren<Renderer>();
			foreach(Renderer renderer in speedUpEffectRendererList)
			{
				renderer.enabled = true;
			}
		}
		
		CheckSkillState(true);
		if(Application.loadedLevelName == "Modern Local" || Application.loadedLevelName == "RealTank_Modern")
		{
			Vector3 temppos = playerproperty.tankdowncollider.transform.localPosition;
			temppos.y = 1;
			playerproperty.tankdowncollider.transform.localPosition = temppos;
		}
	}
#region 在隐身状态下 查询玩家是否有变大变小技能 有的话就换模型
	public virtual void CheckOwnSkill()		//玩家拥有的技能 必须遍历主人下的技能 如果这方法放在Skill_Find中来做 就查询不到 因为隐身技能时把所有renderer都关闭了
	{
		// The order sets precedence: a root holding both MinifySkill and LargenSkill records only
		// Minify. Components on inactive objects are not found by this lookup.
		if(transform.root.GetComponentInChildren<MinifySkill>() != null)
		{
			ownMinifySkill = transform.root.GetComponentInChildren<MinifySkill>();
			ownWhatSkill = "Minify";
		}
		else if(transform.root.GetComponentInChildren<LargenSkill>() != null)
		{
			ownLargenSkill = transform.root.GetComponentInChildren<LargenSkill>();
			ownWhatSkill = "Largen";
		}
		else if(transform.root.GetComponentInChildren<LevitationSkill>() != null)
		{
			ownLevitationSkill = transform.root.GetComponentInChildren<LevitationSkill>();
			ownWhatSkill = "Levitation";
		}
		else if(transform.root.GetComponentInChildren<RotateShootSkill>() != null)
		{
			ownRotateShootSkill = transform.root.GetComponentInChildren<RotateShootSkill>();
			ownWhatSkill = "RotateShoot";
		}
		else
			ownWhatSkill = "Nothing";
	}
#endregion
#region 根据玩家当前拥有的技能状态 来判断是否激活白烟筒
	/// <summary>
	/// Plays the white smoke and, for some skills, swaps the visible body model, choosing by
	/// ownWhatSkill, is_Destroy and bool2. is_Destroy false with bool2 false is the entry call,
	/// is_Destroy false with bool2 true is the normal exit, and is_Destroy true acts only while
	/// bool2 is true. A value matching no case, including null, does nothing.
	/// </summary>
	public virtual void CheckSkillState(bool is_Destroy)
	{
		switch(ownWhatSkill)
		{
		case "Hide":
			// Acts only on destroy during a hide: smoke, with no model change.
			if(is_Destroy == true && bool2 == true)
			{
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
			}
			break;
		case "Nothing":
			// Smoke on entry, and again on exit or on destroy while hidden.
			if(is_Destroy == false || bool2 == true)
			{
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
			}
			break;
		case "Minify":
			if(is_Destroy == true)		//移除技能时
			{
				if(bool2 == true)
				{
					// STATE 1 gives smoke only. Any other STATE also activates the No06 body,
					// second body part and turret, and deactivates the No01 body, gun and turret.
					if(ownMinifySkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
					}
					else
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo06.active = true;
						tankRenderer.tankBodyNo06_1.active = true;
						tankRenderer.tankTurretNo06.active = true;
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}
				}
			}
			else if(bool2 != true)
			{
				// Entry call: smoke only, whatever STATE is.
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
			}
			else if(bool2 == true)
			{
				if(ownMinifySkill.STATE == 1)		//STATE必须配合 else if使用   在CheckSkillState函数中使用 isDestroy判断技能 是否已摧毁 如果 没摧毁 并且在隐身状态  那么执行  判断 是否已激活变小技能
				{
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
				}
				else
				{
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
					tankRenderer.tankBodyNo06.active = true;
					tankRenderer.tankBodyNo06_1.active = true;
					tankRenderer.tankTurretNo06.active = true;
					tankRenderer.tankBodyNo01.active = false;
					tankRenderer.tankGunNo01.active = false;
					tankRenderer.tankTurretNo01.active = false;
				}
			}
			break;
		case "Largen":
			if(is_Destroy == true)
			{
				if(bool2 == true)
				{
					if(ownLargenSkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);

					}
					else 
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						// A STATE other than 1 swaps to the No05 body, gun and turret,
						// deactivating the No01 parts.
						tankRenderer.tankBodyNo05.active = true;
						tankRenderer.tankGunNo05.active = true;
						tankRenderer.tankTurretNo05.active = true;
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}
				}
			}
			else if(bool2 != true)
			{
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
			}
			else if(bool2 == true)
			{
				if(ownLargenSkill.STATE == 1)
				{
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
				}
				else 
				{
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
					tankRenderer.tankBodyNo05.active = true;
					tankRenderer.tankGunNo05.active = true;
					tankRenderer.tankTurretNo05.active = true;
					tankRenderer.tankBodyNo01.active = false;
					tankRenderer.tankGunNo01.active = false;
					tankRenderer.tankTurretNo01.active = false;
				}
			}
			break;
		case "Levitation":
			if(is_Destroy == true)
			{
				if(bool2 == true)
				{
					if(ownLevitationSkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);

					}
					else
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						// On the destroy path, any STATE but 1 swaps to the No02 parts and
						// deactivates the No01 parts.
						tankRenderer.tankBodyNo02_1.active = true;
						tankRenderer.tankBodyNo02_2.active = true;
						tankRenderer.tankBodyNo02_3.active = true;
						tankRenderer.tankGunNo02.active = true;
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}
				}
			}
			else if(bool2 != true)
			{
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
			}
			else if(bool2 == true)
			{
				if(ownLevitationSkill.STATE == 1)
				{
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
				}
				else if(ownLevitationSkill.STATE == 2)
				{
					// On the normal exit only STATE 2 swaps. A STATE other than 1 or 2 gives
					// neither smoke nor a swap, unlike the destroy path above.
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
					tankRenderer.tankBodyNo02_1.active = true;
					tankRenderer.tankBodyNo02_2.active = true;
					tankRenderer.tankBodyNo02_3.active = true;
					tankRenderer.tankGunNo02.active = true;
					tankRenderer.tankBodyNo01.active = false;
					tankRenderer.tankGunNo01.active = false;
					tankRenderer.tankTurretNo01.active = false;
				}
			}
			break;
		case "RotateShoot":
			if(is_Destroy == true)
			{
				if(bool2 == true)
				{
					// Tested on that skill's own bool2 rather than STATE: false gives smoke only,
					// and true swaps to the No03 body, gun and turret.
					if(ownRotateShootSkill.bool2 == false)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
					}
					else 
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}
				}
			}
			else if(bool2 != true)
			{
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
			}
			else if(bool2 == true)
			{
				if(ownRotateShootSkill.bool2 == false)
				{
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
				}
				else 
				{
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke,transform.root.position,whiteSmoke.transform.rotation);
					tankRenderer.tankBodyNo03.active = true;
					tankRenderer.tankGunNo03.active = true;
					tankRenderer.tankTurretNo03.active = true;
					tankRenderer.tankBodyNo01.active = false;
					tankRenderer.tankGunNo01.active = false;
					tankRenderer.tankTurretNo01.active = false;
				}
			}
			break;
		}		
	}
#endregion
}
