/*
 * Enlarges a tank for a fixed time and then restores it, swapping which of the tank renderer's
 * mesh sets are shown depending on which companion skill the tank carries. Update watches the
 * @bool request flag. From STATE 1 it hides the speed-up effect, finds the companion skill, swaps
 * meshes through CheckSkillState, scales up through Largen and schedules Normal eight seconds
 * later; from STATE 2 it ends the effect at once. Normal and ResetLargen put scales, positions and
 * the collider back, and OnDestroy does the same with CheckSkillState in destroy mode. Update also
 * resets the tank once each time the player property enters its RENASCENCE state after having been
 * NORMAL.
 */
using System;
using UnityEngine;

[Serializable()]
public class LargenSkill : MonoBehaviour
{
    public PlayerProperty playerproperty;
    public Touchaddforce touchaddforce;
    public PlayerTankSound playerTankSound;
    /// <summary>
    /// Owns the mesh-set objects named No01, No03, No05 and No06 that CheckSkillState and the
    /// RENASCENCE reset turn on and off; No05 is shown while enlarged, and No01 is the usual set
    /// restored afterwards.
    /// </summary>
    public TankRenderer tankRenderer;
    /// <summary>
    /// Prefab cloned at the tank root's position, keeping the prefab's own rotation, every time
    /// CheckSkillState plays the white smoke sound.
    /// </summary>
    public UnityEngine.GameObject whiteSmoke;
    /// <summary>
    /// Must carry a BoxCollider, because every resize calls GetComponent&lt;BoxCollider&gt; and
    /// uses the result directly; the enlarged and normal layouts both set size (2.5, 2, 3) and
    /// center (0, 0.25, 0).
    /// </summary>
    public UnityEngine.GameObject tank_Collider;
    public UnityEngine.GameObject tank_body;
    public UnityEngine.GameObject tank_turret;
    public UnityEngine.GameObject tank_gun;
    public UnityEngine.GameObject tank_aim;
    public UnityEngine.GameObject tank_turretpoint;
    /// <summary>
    /// Found lazily under the root at TankDown/SpeedUpEffectPoint/SpeedUpEffect when not assigned;
    /// its renderers are switched off while enlarged and back on in Normal, and a failed lookup
    /// just skips both steps.
    /// </summary>
    public UnityEngine.GameObject speedUpEffect;
    public UnityEngine.Transform cam;
    /// <summary>
    /// Activation request read by Update: with STATE 1 it starts the enlargement and with STATE 2
    /// it ends it early; both paths clear it, so setting it once acts once. With any other STATE it
    /// stays set and nothing happens.
    /// </summary>
    public bool @bool;
    /// <summary>
    /// Armed on every frame the player property is NORMAL and consumed by the RENASCENCE reset in
    /// Update, so that reset runs once per entry into RENASCENCE instead of on every frame.
    /// </summary>
    public bool bool2;
    /// <summary>
    /// 1 means normal size and 2 means enlarged; Largen sets 2, while Normal and the RENASCENCE
    /// reset set 1. CheckSkillState reads it to choose between its start and end branches, so the
    /// moment it changes relative to that call matters.
    /// </summary>
    public int STATE = 1;
    /// <summary>
    /// Companion skill references filled by CheckOwnSkill, which sets at most one of the four,
    /// matching the name it writes to ownWhatSkill.
    /// </summary>
    public Hide ownHideSkill;
    public MinifySkill ownMinifySkill;
    public LevitationSkill ownLevitationSkill;
    public RotateShootSkill ownRotateShootSkill;
    /// <summary>
    /// Selects the branch in CheckSkillState. CheckOwnSkill writes Hide, Minify, Levitation,
    /// RotateShoot or Nothing, and CheckSkillState also handles Largen; any other value, including
    /// null before the first search, makes CheckSkillState do nothing.
    /// </summary>
    public string ownWhatSkill;

    public void Update()
    {
        if (this.@bool)
        {
            if (this.STATE == 1)
            {
                // Cleared before any other step so the next frame cannot start the enlargement a
                // second time.
                this.@bool = false;
                if (this.speedUpEffect == null && this.transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)
                {
                    this.speedUpEffect = this.transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
                }
                if (this.speedUpEffect != null)
                {
                    // GetComponentsInChildren includes renderers on the effect object itself as
                    // well as on its descendants.
                    var speedUpEffectRendererList = this.speedUpEffect.GetComponentsInChildren<Renderer>();
                    foreach (var renderer in speedUpEffectRendererList)
                    {
                        renderer.enabled = false;
                    }
                }
                // The search runs only while no companion is cached; when it finds none, all four
                // references stay null, so it repeats on every activation.
                if (this.ownHideSkill == null && this.ownMinifySkill == null && this.ownLevitationSkill == null && this.ownRotateShootSkill == null)
                {
                    this.CheckOwnSkill();
                }
                // Called while STATE is still 1, so CheckSkillState takes its start branches and
                // shows the enlarged meshes; moving this after Largen would make it see STATE 2
                // and take the end branches instead.
                this.CheckSkillState(false);
                this.Largen();
                // Invoke locates Normal by its name string, so renaming that method would silently
                // stop the automatic end after 8 seconds.
                this.Invoke("Normal", 8);
            }
            else
            {
                if (this.STATE == 2)
                {
                    // A second request while enlarged ends the effect early; the pending timer is
                    // cancelled first so Normal cannot run again 8 seconds after the start.
                    this.CancelInvoke("Normal");
                    this.Normal();
                    this.@bool = false;
                }
            }
        }
        // Reset for the player property's RENASCENCE state, gated by bool2 so it fires once, e.g.
        // NORMAL arms bool2, the first RENASCENCE frame resets and clears it, and later RENASCENCE
        // frames skip.
        if (this.playerproperty.STATE == this.playerproperty.RENASCENCE)
        {
            if (this.bool2)
            {
                // Same layout values as ResetLargen, plus STATE 1, a cancelled timer and a direct
                // swap from the No05 meshes back to No01, with no smoke and no sound; @bool is
                // left unchanged.
                this.tank_turret.transform.localPosition = new Vector3(0, 2.27f, 0);
                this.tank_Collider.GetComponent<BoxCollider>().size = new Vector3(2.5f, 2, 3);
                this.tank_Collider.GetComponent<BoxCollider>().center = new Vector3(0, 0.25f, 0);
                this.tank_body.transform.localScale = new Vector3(1, 1, 1);
                this.tank_turret.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                this.tank_gun.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                this.tank_turretpoint.transform.localPosition = new Vector3(0, 3.6f, 0);
                this.tank_gun.transform.localPosition = new Vector3(0, 1.3f, 0.52f);
                this.touchaddforce.is_largen = false;
                this.STATE = 1;
                this.bool2 = false;
                this.CancelInvoke("Normal");
                this.tankRenderer.tankBodyNo05.active = false;
                this.tankRenderer.tankGunNo05.active = false;
                this.tankRenderer.tankTurretNo05.active = false;
                this.tankRenderer.tankBodyNo01.active = true;
                this.tankRenderer.tankGunNo01.active = true;
                this.tankRenderer.tankTurretNo01.active = true;
            }
        }
        else
        {
            if (this.playerproperty.STATE == this.playerproperty.NORMAL)
            {
                // Re-arms the RENASCENCE reset; player states other than NORMAL and RENASCENCE
                // leave bool2 as it is.
                this.bool2 = true;
            }
        }
    }

    /// <summary>
    /// Ends the enlargement, either from the 8-second Invoke scheduled in Update or directly from a
    /// second request.
    /// </summary>
    public void Normal()
    {
        this.ResetLargen();
        // Same lazy companion search as in Update, for the case where Normal runs before any
        // search has cached a skill.
        if (this.ownHideSkill == null && this.ownMinifySkill == null && this.ownLevitationSkill == null && this.ownRotateShootSkill == null)
        {
            this.CheckOwnSkill();
        }
        // Called before STATE goes back to 1, so CheckSkillState still sees STATE 2 and takes its
        // end branches that restore the normal meshes.
        this.CheckSkillState(false);
        this.STATE = 1;
        if (this.speedUpEffect == null && this.transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)
        {
            this.speedUpEffect = this.transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
        }
        if (this.speedUpEffect != null)
        {
            // Turns the speed-up effect's renderers back on, undoing the hiding done when the
            // enlargement started.
            var speedUpEffectRendererList = this.speedUpEffect.GetComponentsInChildren<Renderer>();
            foreach (var renderer in speedUpEffectRendererList)
            {
                renderer.enabled = true;
            }
        }
    }

    /// <summary>
    /// Scales the body from 1 to 1.5 and the turret and gun from 0.6 to 0.9, each a factor of 1.5,
    /// then moves parts up to fit: turret y 2.27 × 1.5 ≈ 3.41, gun (1.3, 0.52) × 1.5 ≈ (1.95, 0.78)
    /// set as (2, 0.77), and turret point 3.6 to 4.7.
    /// </summary>
    public void Largen()
    {
        this.tank_Collider.GetComponent<BoxCollider>().size = new Vector3(2.5f, 2, 3);
        this.tank_Collider.GetComponent<BoxCollider>().center = new Vector3(0, 0.25f, 0);
        this.tank_body.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        this.tank_turret.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        this.tank_gun.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        this.tank_turret.transform.localPosition = new Vector3(0, 3.41f, 0);
        this.tank_turretpoint.transform.localPosition = new Vector3(0, 4.7f, 0);
        this.tank_gun.transform.localPosition = new Vector3(0, 2, 0.77f);
        // Raises the whole tank root by one unit on its local y, e.g. 0.5 becomes 1.5;
        // localPosition returns a Vector3 struct copy, so it must be changed and assigned back.
        var rootObject = this.transform.root.gameObject;
        var localPosition = rootObject.transform.localPosition;
        localPosition.y = localPosition.y + 1;
        rootObject.transform.localPosition = localPosition;
        // Flag on the Touchaddforce component; this class sets it true here and false in
        // ResetLargen and in the RENASCENCE reset.
        this.touchaddforce.is_largen = true;
        this.STATE = 2;
    }

    /// <summary>
    /// Restores the layout and runs CheckSkillState in destroy mode; STATE is not changed first, so
    /// the destroy branches can still see whether the tank was enlarged.
    /// </summary>
    public void OnDestroy()
    {
        this.ResetLargen();
        this.CheckSkillState(true);
    }

    /// <summary>
    /// Puts scales, local positions and the collider back to the normal layout, the inverse of
    /// Largen's part changes; STATE, the pending Invoke, the mesh sets and the root position are
    /// left unchanged.
    /// </summary>
    public void ResetLargen()
    {
        this.tank_turret.transform.localPosition = new Vector3(0, 2.27f, 0);
        this.tank_turret.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        this.tank_Collider.GetComponent<BoxCollider>().size = new Vector3(2.5f, 2, 3);
        this.tank_Collider.GetComponent<BoxCollider>().center = new Vector3(0, 0.25f, 0);
        this.tank_body.transform.localScale = new Vector3(1, 1, 1);
        this.tank_gun.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        this.tank_turretpoint.transform.localPosition = new Vector3(0, 3.6f, 0);
        this.tank_gun.transform.localPosition = new Vector3(0, 1.3f, 0.52f);
        this.touchaddforce.is_largen = false;
    }

    /// <summary>
    /// Searches the hierarchy from the root for one companion skill in fixed priority Hide, Minify,
    /// Levitation, RotateShoot; only the first found is cached and named, e.g. a tank with both
    /// Minify and RotateShoot gets Minify. GetComponentInChildren skips inactive objects by
    /// default, so a disabled skill object counts as absent.
    /// </summary>
    public void CheckOwnSkill()
    {
        if (this.transform.root.GetComponentInChildren<Hide>() != null)
        {
            this.ownHideSkill = this.transform.root.GetComponentInChildren<Hide>();
            this.ownWhatSkill = "Hide";
        }
        else
        {
            if (this.transform.root.GetComponentInChildren<MinifySkill>() != null)
            {
                this.ownMinifySkill = this.transform.root.GetComponentInChildren<MinifySkill>();
                this.ownWhatSkill = "Minify";
            }
            else
            {
                if (this.transform.root.GetComponentInChildren<LevitationSkill>() != null)
                {
                    this.ownLevitationSkill = this.transform.root.GetComponentInChildren<LevitationSkill>();
                    this.ownWhatSkill = "Levitation";
                }
                else
                {
                    if (this.transform.root.GetComponentInChildren<RotateShootSkill>() != null)
                    {
                        this.ownRotateShootSkill = this.transform.root.GetComponentInChildren<RotateShootSkill>();
                        this.ownWhatSkill = "RotateShoot";
                    }
                    else
                    {
                        // No companion found: the references stay null, so the guards in Update
                        // and Normal call this again next time.
                        this.ownWhatSkill = "Nothing";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays smoke (WhiteSmokeSound plus a whiteSmoke clone at the root) and swaps mesh sets,
    /// choosing by ownWhatSkill, this STATE and the companion's state. With is_Destroy false, STATE
    /// 1 is the start (show No05, hide No01) and STATE 2 the end (hide No05, show No01 or No03);
    /// with is_Destroy true only restore swaps occur.
    /// </summary>
    public void CheckSkillState(System.Boolean is_Destroy)
    {
        var skill = this.ownWhatSkill;
        if (skill == "Largen")
        {
            // Acts only on destroy while still enlarged; outside destroy this branch does nothing.
            if (is_Destroy && this.STATE == 2)
            {
                this.playerTankSound.WhiteSmokeSound();
                UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                this.tankRenderer.tankBodyNo05.active = false;
                this.tankRenderer.tankGunNo05.active = false;
                this.tankRenderer.tankTurretNo05.active = false;
                this.tankRenderer.tankBodyNo01.active = true;
                this.tankRenderer.tankGunNo01.active = true;
                this.tankRenderer.tankTurretNo01.active = true;
            }
        }
        else
        {
            if (skill == "Nothing")
            {
                // With no companion the meshes swap purely on STATE; on destroy only the STATE 2
                // restore can run, because this first test requires is_Destroy to be false.
                if (this.STATE == 1 && !is_Destroy)
                {
                    this.playerTankSound.WhiteSmokeSound();
                    UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                    this.tankRenderer.tankBodyNo05.active = true;
                    this.tankRenderer.tankGunNo05.active = true;
                    this.tankRenderer.tankTurretNo05.active = true;
                    this.tankRenderer.tankBodyNo01.active = false;
                    this.tankRenderer.tankGunNo01.active = false;
                    this.tankRenderer.tankTurretNo01.active = false;
                }
                else if (this.STATE == 2)
                {
                    this.playerTankSound.WhiteSmokeSound();
                    UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                    this.tankRenderer.tankBodyNo05.active = false;
                    this.tankRenderer.tankGunNo05.active = false;
                    this.tankRenderer.tankTurretNo05.active = false;
                    this.tankRenderer.tankBodyNo01.active = true;
                    this.tankRenderer.tankGunNo01.active = true;
                    this.tankRenderer.tankTurretNo01.active = true;
                }
            }
            else
            {
                if (skill == "Hide")
                {
                    // ownHideSkill.bool2 gates this branch: when true, the start does nothing at
                    // all and the end swaps meshes back without smoke.
                    if (is_Destroy)
                    {
                        // On destroy nothing happens unless still enlarged; at STATE 1 the meshes
                        // are already the normal ones.
                        if (this.STATE == 2)
                        {
                            if (!this.ownHideSkill.bool2)
                            {
                                this.playerTankSound.WhiteSmokeSound();
                                UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                this.tankRenderer.tankBodyNo05.active = false;
                                this.tankRenderer.tankGunNo05.active = false;
                                this.tankRenderer.tankTurretNo05.active = false;
                                this.tankRenderer.tankBodyNo01.active = true;
                                this.tankRenderer.tankGunNo01.active = true;
                                this.tankRenderer.tankTurretNo01.active = true;
                            }
                            else
                            {
                                // Hide's bool2 is set, so the mesh swap runs without sound or
                                // smoke.
                                this.tankRenderer.tankBodyNo05.active = false;
                                this.tankRenderer.tankGunNo05.active = false;
                                this.tankRenderer.tankTurretNo05.active = false;
                                this.tankRenderer.tankBodyNo01.active = true;
                                this.tankRenderer.tankGunNo01.active = true;
                                this.tankRenderer.tankTurretNo01.active = true;
                            }
                        }
                    }
                    else
                    {
                        if (this.STATE == 1)
                        {
                            // Starting while Hide's bool2 is set skips both smoke and the swap to
                            // the enlarged meshes.
                            if (!this.ownHideSkill.bool2)
                            {
                                this.playerTankSound.WhiteSmokeSound();
                                UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                this.tankRenderer.tankBodyNo05.active = true;
                                this.tankRenderer.tankGunNo05.active = true;
                                this.tankRenderer.tankTurretNo05.active = true;
                                this.tankRenderer.tankBodyNo01.active = false;
                                this.tankRenderer.tankGunNo01.active = false;
                                this.tankRenderer.tankTurretNo01.active = false;
                            }
                        }
                        else
                        {
                            if (this.STATE == 2)
                            {
                                if (!this.ownHideSkill.bool2)
                                {
                                    this.playerTankSound.WhiteSmokeSound();
                                    UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                    this.tankRenderer.tankBodyNo05.active = false;
                                    this.tankRenderer.tankGunNo05.active = false;
                                    this.tankRenderer.tankTurretNo05.active = false;
                                    this.tankRenderer.tankBodyNo01.active = true;
                                    this.tankRenderer.tankGunNo01.active = true;
                                    this.tankRenderer.tankTurretNo01.active = true;
                                }
                                else
                                {
                                    this.tankRenderer.tankBodyNo05.active = false;
                                    this.tankRenderer.tankGunNo05.active = false;
                                    this.tankRenderer.tankTurretNo05.active = false;
                                    this.tankRenderer.tankBodyNo01.active = true;
                                    this.tankRenderer.tankGunNo01.active = true;
                                    this.tankRenderer.tankTurretNo01.active = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (skill == "Minify")
                    {
                        if (is_Destroy)
                        {
                            if (this.STATE == 2)
                            {
                                // Restores only when the minify skill is in its STATE 1; any other
                                // minify state leaves the meshes as they are on destroy.
                                if (this.ownMinifySkill.STATE == 1)
                                {
                                    this.playerTankSound.WhiteSmokeSound();
                                    UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                    this.tankRenderer.tankBodyNo05.active = false;
                                    this.tankRenderer.tankGunNo05.active = false;
                                    this.tankRenderer.tankTurretNo05.active = false;
                                    this.tankRenderer.tankBodyNo01.active = true;
                                    this.tankRenderer.tankGunNo01.active = true;
                                    this.tankRenderer.tankTurretNo01.active = true;
                                }
                            }
                        }
                        else
                        {
                            if (this.STATE == 1)
                            {
                                if (this.ownMinifySkill.STATE == 1)
                                {
                                    // Normal-size companion at the start: the ordinary swap from
                                    // No01 to No05.
                                    this.playerTankSound.WhiteSmokeSound();
                                    UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                    this.tankRenderer.tankBodyNo05.active = true;
                                    this.tankRenderer.tankGunNo05.active = true;
                                    this.tankRenderer.tankTurretNo05.active = true;
                                    this.tankRenderer.tankBodyNo01.active = false;
                                    this.tankRenderer.tankGunNo01.active = false;
                                    this.tankRenderer.tankTurretNo01.active = false;
                                }
                                else
                                {
                                    // Minify is active when the enlargement starts: its No06
                                    // objects are hidden, No05 is shown, and the minify skill is
                                    // forced back to STATE 1 with any pending Normal invoke on it
                                    // cancelled, so the enlargement takes over.
                                    if (this.ownMinifySkill.STATE == 2)
                                    {
                                        this.playerTankSound.WhiteSmokeSound();
                                        UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                        this.tankRenderer.tankBodyNo06.active = false;
                                        this.tankRenderer.tankBodyNo06_1.active = false;
                                        this.tankRenderer.tankTurretNo06.active = false;
                                        this.tankRenderer.tankBodyNo05.active = true;
                                        this.tankRenderer.tankGunNo05.active = true;
                                        this.tankRenderer.tankTurretNo05.active = true;
                                        this.ownMinifySkill.STATE = 1;
                                        this.ownMinifySkill.CancelInvoke("Normal");
                                    }
                                }
                            }
                            else
                            {
                                // The end of the enlargement; with minify in STATE 1 the usual
                                // No01 set comes back.
                                if (this.ownMinifySkill.STATE == 1)
                                {
                                    this.playerTankSound.WhiteSmokeSound();
                                    UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                    this.tankRenderer.tankBodyNo05.active = false;
                                    this.tankRenderer.tankGunNo05.active = false;
                                    this.tankRenderer.tankTurretNo05.active = false;
                                    this.tankRenderer.tankBodyNo01.active = true;
                                    this.tankRenderer.tankGunNo01.active = true;
                                    this.tankRenderer.tankTurretNo01.active = true;
                                }
                                else
                                {
                                    // Any other minify state at the end shows the No03 set instead
                                    // of No01.
                                    this.playerTankSound.WhiteSmokeSound();
                                    UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                    this.tankRenderer.tankBodyNo05.active = false;
                                    this.tankRenderer.tankGunNo05.active = false;
                                    this.tankRenderer.tankTurretNo05.active = false;
                                    this.tankRenderer.tankBodyNo03.active = true;
                                    this.tankRenderer.tankGunNo03.active = true;
                                    this.tankRenderer.tankTurretNo03.active = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (skill == "Levitation")
                        {
                            if (is_Destroy)
                            {
                                // On destroy only the levitation state is tested, not this STATE:
                                // with levitation STATE 1 the No01 set is restored without smoke,
                                // even if the tank was not enlarged.
                                if (this.ownLevitationSkill.STATE == 1)
                                {
                                    this.tankRenderer.tankBodyNo05.active = false;
                                    this.tankRenderer.tankGunNo05.active = false;
                                    this.tankRenderer.tankTurretNo05.active = false;
                                    this.tankRenderer.tankBodyNo01.active = true;
                                    this.tankRenderer.tankGunNo01.active = true;
                                    this.tankRenderer.tankTurretNo01.active = true;
                                }
                            }
                            else
                            {
                                if (this.STATE == 1)
                                {
                                    // At the start, meshes swap to No05 only when levitation is in
                                    // its STATE 1.
                                    if (this.ownLevitationSkill.STATE == 1)
                                    {
                                        this.playerTankSound.WhiteSmokeSound();
                                        UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                        this.tankRenderer.tankBodyNo05.active = true;
                                        this.tankRenderer.tankGunNo05.active = true;
                                        this.tankRenderer.tankTurretNo05.active = true;
                                        this.tankRenderer.tankBodyNo01.active = false;
                                        this.tankRenderer.tankGunNo01.active = false;
                                        this.tankRenderer.tankTurretNo01.active = false;
                                    }
                                    else
                                    {
                                        // Levitation in another state: smoke and sound only, the
                                        // meshes are left as they are.
                                        this.playerTankSound.WhiteSmokeSound();
                                        UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                    }
                                }
                                else
                                {
                                    if (this.STATE == 2)
                                    {
                                        // At the end, the No01 set is restored only when
                                        // levitation is in STATE 1; otherwise only smoke plays.
                                        if (this.ownLevitationSkill.STATE == 1)
                                        {
                                            this.playerTankSound.WhiteSmokeSound();
                                            UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                            this.tankRenderer.tankBodyNo05.active = false;
                                            this.tankRenderer.tankGunNo05.active = false;
                                            this.tankRenderer.tankTurretNo05.active = false;
                                            this.tankRenderer.tankBodyNo01.active = true;
                                            this.tankRenderer.tankGunNo01.active = true;
                                            this.tankRenderer.tankTurretNo01.active = true;
                                        }
                                        else
                                        {
                                            this.playerTankSound.WhiteSmokeSound();
                                            UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (skill == "RotateShoot")
                            {
                                if (is_Destroy)
                                {
                                    // On destroy, with RotateShoot's bool2 false the No01 set is
                                    // restored regardless of this STATE and without smoke; with it
                                    // true nothing happens.
                                    if (!this.ownRotateShootSkill.bool2)
                                    {
                                        this.tankRenderer.tankBodyNo05.active = false;
                                        this.tankRenderer.tankGunNo05.active = false;
                                        this.tankRenderer.tankTurretNo05.active = false;
                                        this.tankRenderer.tankBodyNo01.active = true;
                                        this.tankRenderer.tankGunNo01.active = true;
                                        this.tankRenderer.tankTurretNo01.active = true;
                                    }
                                }
                                else
                                {
                                    if (this.STATE == 1)
                                    {
                                        // At the start, meshes swap to No05 only while
                                        // RotateShoot's bool2 is false.
                                        if (!this.ownRotateShootSkill.bool2)
                                        {
                                            this.playerTankSound.WhiteSmokeSound();
                                            UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                            this.tankRenderer.tankBodyNo05.active = true;
                                            this.tankRenderer.tankGunNo05.active = true;
                                            this.tankRenderer.tankTurretNo05.active = true;
                                            this.tankRenderer.tankBodyNo01.active = false;
                                            this.tankRenderer.tankGunNo01.active = false;
                                            this.tankRenderer.tankTurretNo01.active = false;
                                        }
                                        else
                                        {
                                            // With RotateShoot's bool2 set the start gives smoke
                                            // but no mesh swap.
                                            this.playerTankSound.WhiteSmokeSound();
                                            UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                        }
                                    }
                                    else
                                    {
                                        if (this.STATE == 2)
                                        {
                                            // At the end, bool2 picks which set replaces No05:
                                            // false restores No01, true restores No03.
                                            if (!this.ownRotateShootSkill.bool2)
                                            {
                                                this.playerTankSound.WhiteSmokeSound();
                                                UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                                this.tankRenderer.tankBodyNo05.active = false;
                                                this.tankRenderer.tankGunNo05.active = false;
                                                this.tankRenderer.tankTurretNo05.active = false;
                                                this.tankRenderer.tankBodyNo01.active = true;
                                                this.tankRenderer.tankGunNo01.active = true;
                                                this.tankRenderer.tankTurretNo01.active = true;
                                            }
                                            else
                                            {
                                                // RotateShoot's bool2 is set, so the No03 set is
                                                // shown rather than No01.
                                                this.playerTankSound.WhiteSmokeSound();
                                                UnityEngine.Object.Instantiate(this.whiteSmoke, this.transform.root.position, this.whiteSmoke.transform.rotation);
                                                this.tankRenderer.tankBodyNo05.active = false;
                                                this.tankRenderer.tankGunNo05.active = false;
                                                this.tankRenderer.tankTurretNo05.active = false;
                                                this.tankRenderer.tankBodyNo03.active = true;
                                                this.tankRenderer.tankGunNo03.active = true;
                                                this.tankRenderer.tankTurretNo03.active = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
