/*
 * Gives a tank a timed hover. The @bool request flag flips it between grounded (STATE 1) and
 * hovering (STATE 2). Each FixedUpdate handles that toggle, runs the step for the current state,
 * then cancels the hover if the player property reports destruction. While hovering, Levitation
 * keeps the body level, pushes it up to a scene-dependent height cap and ends the hover after ten
 * seconds. Entering or leaving swaps the active tank models through CheckSkillState, whose choice
 * depends on which other skill CheckOwnSkill found and on that skill's state; each call site runs
 * it before changing STATE.
 */
using UnityEngine;

[System.Serializable]
public class LevitationSkill : MonoBehaviour
{
	/// <summary>
	/// Only STATE and DESTROY are read, compared every FixedUpdate to cancel an active hover.
	/// </summary>
	public PlayerProperty playerproperty;
	public Touchaddforce touchaddforce;
	public TankRenderer tankRenderer;
	public PlayerTankSound playerTankSound;
	/// <summary>
	/// Its child renderers are hidden while hovering. If unassigned, it is looked up under the root
	/// at TankDown/SpeedUpEffectPoint/SpeedUpEffect and cached on first success.
	/// </summary>
	public GameObject speedUpEffect;
	/// <summary>
	/// Spawned at the root's position with the prefab's own rotation on most model swaps in
	/// CheckSkillState.
	/// </summary>
	public GameObject whiteSmoke;
	/// <summary>
	/// Body whose rotation is frozen and levelled, and whose height is capped, while hovering.
	/// </summary>
	public GameObject tank_root;
	/// <summary>
	/// Toggle request: when true at the next FixedUpdate, the state flips and the flag is cleared.
	/// The ten-second timeout neither reads nor clears it.
	/// </summary>
	public bool  @bool = false;
	/// <summary>
	/// Time.time at which the current hover began; Levitation measures the ten seconds from it.
	/// </summary>
	public float time = 0.0f;
	/// <summary>
	/// 1 is grounded and 2 is hovering; both switches ignore any other value.
	/// </summary>
	public int STATE = 1;
	/// <summary>
	/// CheckOwnSkill sets at most one of these four, the first match in the order Hide, Minify,
	/// Largen, RotateShoot.
	/// </summary>
	public Hide ownHideSkill = null;
	public MinifySkill ownMinifySkill = null;
	public LargenSkill ownLargenSkill = null;
	public RotateShootSkill ownRotateShootSkill = null;
	/// <summary>
	/// Selects the branch in CheckSkillState. It stays null until CheckOwnSkill runs, and a null
	/// string matches no case label there, so no model swap happens.
	/// </summary>
	public string ownWhatSkill = null;
	
	/// <summary>
	/// Per physics step: handle a pending toggle, run the step for the resulting state, then apply
	/// the destruction override. A toggle into STATE 2 therefore gets its first Levitation step in
	/// the same call.
	/// </summary>
	public virtual void  FixedUpdate ()
	{
		if (@bool)
		{
			switch (STATE)
			{
			case 1:
				// All four references stay null after a "Nothing" result, so in that case the
				// children are searched again on every entry.
				if (ownHideSkill == null && ownMinifySkill == null && ownLargenSkill == null && ownRotateShootSkill == null)
				{
					CheckOwnSkill();
				}
				// Called while STATE is still 1, so CheckSkillState takes its entering branch and
				// shows the hover models.
				CheckSkillState(false);
				STATE = 2;
				@bool = false;
				// Starts the ten-second timer that Levitation checks.
				time = Time.time;
				// Hover drag; ResetLevitation puts it back to 0.1.
				transform.root.rigidbody.drag = 1.0f;
				if (speedUpEffect == null && transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)
				{
					speedUpEffect = transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
				}
				if (speedUpEffect != null)
				{
					// Hidden for the hover; the toggle-off, timeout and OnDestroy paths turn them
					// back on.
					Renderer[] speedUpEffectRendererList = speedUpEffect.GetComponentsInChildren<Renderer>();
					for (int i = 0, count = speedUpEffectRendererList.Length; i < count; ++i)
					{
						speedUpEffectRendererList[i].enabled = false;
					}
				}
				break;
			case 2:
				// Called while STATE is still 2, so CheckSkillState takes its leaving branch and
				// restores the grounded models.
				CheckSkillState(false);
				STATE = 1;
				@bool = false;
				// Undoes the rotation freeze from Levitation. Assigning constraints replaces all
				// flags with only the Y-rotation freeze.
				tank_root.rigidbody.freezeRotation = false;
				tank_root.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
				ResetLevitation();
				if (speedUpEffect != null)
				{
					Renderer[] speedUpEffectRendererList = speedUpEffect.GetComponentsInChildren<Renderer>();
					for (int i = 0, count = speedUpEffectRendererList.Length; i < count; ++i)
					{
						speedUpEffectRendererList[i].enabled = true;
					}
				}
				break;
			}
		}
		// Dispatches on STATE as just updated above; Normal does nothing.
		switch (STATE)
		{
		case 1:
			Normal();
			break;
		case 2:
			Levitation();
			break;
		}
		// Once the player is marked destroyed while hovering, the hover is cancelled directly
		// without CheckSkillState. No smoke is spawned, and the No01 parts are shown whichever
		// other skill is owned.
		if (playerproperty.STATE == playerproperty.DESTROY && STATE != 1)
		{
			STATE = 1;
			tank_root.rigidbody.freezeRotation = false;
			tank_root.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
			tankRenderer.tankBodyNo02_1.active = false;
			tankRenderer.tankBodyNo02_2.active = false;
			tankRenderer.tankBodyNo02_3.active = false;
			tankRenderer.tankGunNo02.active = false;
			tankRenderer.tankBodyNo01.active = true;
			tankRenderer.tankGunNo01.active = true;
			tankRenderer.tankTurretNo01.active = true;
			ResetLevitation();
		}
	}
	
	public virtual void  Normal ()
	{
	}
	
	public virtual void  Levitation ()
	{
		// Stops physics from rotating the body. The x and z Euler angles are then zeroed each step
		// so it stays upright and only yaw remains.
		tank_root.rigidbody.freezeRotation = true;
		Vector3 anglesX = tank_root.transform.eulerAngles;
		anglesX.x = 0;
		tank_root.transform.eulerAngles = anglesX;
		// Read again so the x change written just above survives when z is cleared.
		Vector3 anglesZ = tank_root.transform.eulerAngles;
		anglesZ.z = 0;
		tank_root.transform.eulerAngles = anglesZ;
		// Height cap: 15 in the RealTank_Modern scene, -4 in every other scene.
		if (Application.loadedLevelName == "RealTank_Modern")
		{
			if (tank_root.transform.position.y < 15)
			{
				// Below the cap, an upward force of 20 is added each step in the default force
				// mode, so the climb rate depends on mass and drag. At or above the cap, y is
				// snapped to it; at y = 15.3 in RealTank_Modern it is set back to 15.
				tank_root.rigidbody.AddForce(Vector3.up * 20);
			} else {
				Vector3 position = tank_root.transform.position;
				position.y = 15;
				tank_root.transform.position = position;
			}
		} else {
			if (tank_root.transform.position.y < -4)
			{
				tank_root.rigidbody.AddForce(Vector3.up * 20);
			} else {
				Vector3 position = tank_root.transform.position;
				position.y = -4;
				tank_root.transform.position = position;
			}
		}
		// Strictly more than ten seconds: with time = 30, the hover ends on the first step where
		// Time.time exceeds 40.
		if (Time.time - time > 10)
		{
			if (ownHideSkill == null && ownMinifySkill == null && ownLargenSkill == null && ownRotateShootSkill == null)
			{
				CheckOwnSkill();
			}
			// STATE is still 2 here, so this takes the leaving branch; STATE becomes 1 only at the
			// end of the block.
			CheckSkillState(false);
			tank_root.rigidbody.freezeRotation = false;
			tank_root.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
			ResetLevitation();
			if (speedUpEffect == null && transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)
			{
				speedUpEffect = transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
			}
			if (speedUpEffect != null)
			{
				Renderer[] speedUpEffectRendererList = speedUpEffect.GetComponentsInChildren<Renderer>();
				for (int i = 0, count = speedUpEffectRendererList.Length; i < count; ++i)
				{
					speedUpEffectRendererList[i].enabled = true;
				}
			}
			STATE = 1;
		}
	}
	
	/// <summary>
	/// Restores rotation, drag and the effect renderers when the component is destroyed. Passing
	/// true makes CheckSkillState revert models only when STATE is 2.
	/// </summary>
	public virtual void  OnDestroy ()
	{
		tank_root.rigidbody.freezeRotation = false;
		tank_root.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
		ResetLevitation();
		CheckSkillState(true);
		if (speedUpEffect == null && transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)
		{
			speedUpEffect = transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
		}
		if (speedUpEffect != null)
		{
			Renderer[] speedUpEffectRendererList = speedUpEffect.GetComponentsInChildren<Renderer>();
			for (int i = 0, count = speedUpEffectRendererList.Length; i < count; ++i)
			{
				speedUpEffectRendererList[i].enabled = true;
			}
		}
	}
	
	// リセット.
	public virtual void  ResetLevitation ()
	{
		// Called on every exit path; drops the root body's drag from the hover value of 1.0 to
		// 0.1.
		transform.root.rigidbody.drag = 0.1f;
	}
	
	// 自分の持つスキルを探します.
	public virtual void  CheckOwnSkill ()
	{
		// GetComponentInChildren also checks the root object itself. Order sets priority: a tank
		// carrying both Hide and Minify is treated as Hide only.
		if (transform.root.GetComponentInChildren<Hide>() != null)
		{
			ownHideSkill = transform.root.GetComponentInChildren<Hide>();
			ownWhatSkill = "Hide";
		} else if (transform.root.GetComponentInChildren<MinifySkill>() != null) {
			ownMinifySkill = transform.root.GetComponentInChildren<MinifySkill>();
			ownWhatSkill = "Minify";
		} else if (transform.root.GetComponentInChildren<LargenSkill>() != null) {
			ownLargenSkill = transform.root.GetComponentInChildren<LargenSkill>();
			ownWhatSkill = "Largen";
		} else if (transform.root.GetComponentInChildren<RotateShootSkill>() != null) {
			ownRotateShootSkill = transform.root.GetComponentInChildren<RotateShootSkill>();
			ownWhatSkill = "RotateShoot";
		} else {
			// No other skill was found, so the references stay null and the search repeats on the
			// next entry or timeout.
			ownWhatSkill = "Nothing";
		}
	}
	
	// スキルの状態を確認します.
	public virtual void  CheckSkillState (bool is_Destroy)
	{
		// is_Destroy is true only from OnDestroy. With false, STATE 1 means the hover is starting
		// and STATE 2 means it is ending. This method never changes STATE.
		switch (ownWhatSkill)
		{
		// CheckOwnSkill never produces this value. When it is set, only the destroy call with
		// STATE 2 acts, restoring the No01 parts.
		case "Levitation":
			if (is_Destroy)
			{
				if (STATE == 2)
				{
					playerTankSound.WhiteSmokeSound();
					Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
					tankRenderer.tankBodyNo02_1.active = false;
					tankRenderer.tankBodyNo02_2.active = false;
					tankRenderer.tankBodyNo02_3.active = false;
					tankRenderer.tankGunNo02.active = false;
					tankRenderer.tankBodyNo01.active = true;
					tankRenderer.tankGunNo01.active = true;
					tankRenderer.tankTurretNo01.active = true;
				}
			}
			break;
		// No other skill: the No01 parts swap to the No02 parts on entry and back on exit.
		case "Nothing":
			if (STATE == 1 && !is_Destroy)
			{
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
				tankRenderer.tankBodyNo02_1.active = true;
				tankRenderer.tankBodyNo02_2.active = true;
				tankRenderer.tankBodyNo02_3.active = true;
				tankRenderer.tankGunNo02.active = true;
				tankRenderer.tankBodyNo01.active = false;
				tankRenderer.tankGunNo01.active = false;
				tankRenderer.tankTurretNo01.active = false;
			} else if (STATE == 2) {
				playerTankSound.WhiteSmokeSound();
				Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
				tankRenderer.tankBodyNo02_1.active = false;
				tankRenderer.tankBodyNo02_2.active = false;
				tankRenderer.tankBodyNo02_3.active = false;
				tankRenderer.tankGunNo02.active = false;
				tankRenderer.tankBodyNo01.active = true;
				tankRenderer.tankGunNo01.active = true;
				tankRenderer.tankTurretNo01.active = true;
			}
			break;
		// The Hide skill's bool2 controls the effects. When true, leaving the hover still restores
		// No01 but without sound or smoke, and entering swaps nothing.
		case "Hide":
			if (is_Destroy)
			{
				if (STATE == 2)
				{
					if (ownHideSkill.bool2 == false)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					} else {
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}
				}
			} else {
				if (STATE == 1)
				{
					if (ownHideSkill.bool2 == false)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = true;
						tankRenderer.tankBodyNo02_2.active = true;
						tankRenderer.tankBodyNo02_3.active = true;
						tankRenderer.tankGunNo02.active = true;
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					}
				} else if (STATE == 2) {
					if (ownHideSkill.bool2 == false)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					} else {
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					}
				}
			}
			break;
		// The Minify skill's STATE picks the grounded set: at 1 the tank swaps between No01 and
		// No02, otherwise between No06 and No02.
		case "Minify":
			if (is_Destroy)
			{
				if (STATE == 2)
				{
					if (ownMinifySkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo06.active = false;
						tankRenderer.tankBodyNo06_1.active = false;
						tankRenderer.tankTurretNo06.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					} else {
						// Minify not at STATE 1: leaving shows the No06 parts instead of No01, and
						// leaves No01 untouched.
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo06.active = true;
						tankRenderer.tankBodyNo06_1.active = true;
						tankRenderer.tankTurretNo06.active = true;
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
					}
				}
			} else {
				if (STATE == 1)
				{
					if (ownMinifySkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = true;
						tankRenderer.tankBodyNo02_2.active = true;
						tankRenderer.tankBodyNo02_3.active = true;
						tankRenderer.tankGunNo02.active = true;
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					} else {
						// Entering from the No06 form hides the No06 parts rather than No01.
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = true;
						tankRenderer.tankBodyNo02_2.active = true;
						tankRenderer.tankBodyNo02_3.active = true;
						tankRenderer.tankGunNo02.active = true;
						tankRenderer.tankBodyNo06.active = false;
						tankRenderer.tankBodyNo06_1.active = false;
						tankRenderer.tankTurretNo06.active = false;
					}
				} else if (STATE == 2) {
					if (ownMinifySkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					} else {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo06.active = true;
						tankRenderer.tankBodyNo06_1.active = true;
						tankRenderer.tankTurretNo06.active = true;
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
					}
				}
			}
			break;
		// Same pattern with the Largen skill and the No05 parts. Leaving with Largen at STATE 1
		// also hides No05 before showing No01.
		case "Largen":
			if (is_Destroy)
			{
				if (STATE == 2)
				{
					if (ownLargenSkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo05.active = false;
						tankRenderer.tankGunNo05.active = false;
						tankRenderer.tankTurretNo05.active = false;
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					} else {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo05.active = true;
						tankRenderer.tankGunNo05.active = true;
						tankRenderer.tankTurretNo05.active = true;
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
					}
				}
			} else {
				if (STATE == 1)
				{
					if (ownLargenSkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = true;
						tankRenderer.tankBodyNo02_2.active = true;
						tankRenderer.tankBodyNo02_3.active = true;
						tankRenderer.tankGunNo02.active = true;
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					} else {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = true;
						tankRenderer.tankBodyNo02_2.active = true;
						tankRenderer.tankBodyNo02_3.active = true;
						tankRenderer.tankGunNo02.active = true;
						tankRenderer.tankBodyNo05.active = false;
						tankRenderer.tankGunNo05.active = false;
						tankRenderer.tankTurretNo05.active = false;
					}
				} else if (STATE == 2) {
					if (ownLargenSkill.STATE == 1)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					} else {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo05.active = true;
						tankRenderer.tankGunNo05.active = true;
						tankRenderer.tankTurretNo05.active = true;
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
					}
				}
			}
			break;
		// RotateShoot's bool2 picks the grounded set: false uses No01, true uses No03.
		case "RotateShoot":
			if (is_Destroy)
			{
				if (STATE == 2)
				{
					if (ownRotateShootSkill.bool2 == false)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					} else {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
					}
				}
			} else {
				if (STATE == 1)
				{
					if (ownRotateShootSkill.bool2 == false)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = true;
						tankRenderer.tankBodyNo02_2.active = true;
						tankRenderer.tankBodyNo02_3.active = true;
						tankRenderer.tankGunNo02.active = true;
						tankRenderer.tankBodyNo01.active = false;
						tankRenderer.tankGunNo01.active = false;
						tankRenderer.tankTurretNo01.active = false;
					} else {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = true;
						tankRenderer.tankBodyNo02_2.active = true;
						tankRenderer.tankBodyNo02_3.active = true;
						tankRenderer.tankGunNo02.active = true;
						tankRenderer.tankBodyNo03.active = false;
						tankRenderer.tankGunNo03.active = false;
						tankRenderer.tankTurretNo03.active = false;
					}
				} else if (STATE == 2) {
					if (ownRotateShootSkill.bool2 == false)
					{
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
						tankRenderer.tankBodyNo01.active = true;
						tankRenderer.tankGunNo01.active = true;
						tankRenderer.tankTurretNo01.active = true;
					} else {
						playerTankSound.WhiteSmokeSound();
						Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
						tankRenderer.tankBodyNo03.active = true;
						tankRenderer.tankGunNo03.active = true;
						tankRenderer.tankTurretNo03.active = true;
						tankRenderer.tankBodyNo02_1.active = false;
						tankRenderer.tankBodyNo02_2.active = false;
						tankRenderer.tankBodyNo02_3.active = false;
						tankRenderer.tankGunNo02.active = false;
					}
				}
			}
			break;
		}
	}
}
