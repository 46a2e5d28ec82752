/*
 * Applies team colours to a tank's renderers from Update, then deletes whichever of two parallel
 * model sets is not in use. The scene name picks the material holder: StaticSceneObj_RealTank in
 * "RealTank_Modern" and StaticSceneObj everywhere else. Game_Information.gameType picks which set
 * survives: the plain renderers for "Mini" and the _Real renderers for "Real". The first of four
 * property components found on this GameObject decides between the full player set and the
 * three-part AI set, and its team string picks blue for "A" or red for "B". is_ChangeFinish stops
 * all further work once a colour has been applied.
 */
using System;
using UnityEngine;
[Serializable]
public class ChangeMaterial : MonoBehaviour
{
    /// <summary>
    /// Filled by GetComponent in Update when a PlayerProperty is on this GameObject, so any
    /// Inspector value is overwritten. Its playerteam string selects the colour.
    /// </summary>
    public PlayerProperty playerProperty;
    /// <summary>
    /// Set only when no PlayerProperty is present. Its team field is read the same way as the
    /// player's playerteam.
    /// </summary>
    public AITankProperty AItankProperty;
    /// <summary>
    /// Checked third, after PlayerProperty and AITankProperty. A GameObject carrying several of
    /// these components is handled by whichever one is checked first.
    /// </summary>
    public AIBigTankProperty AIbigTankProperty;
    /// <summary>
    /// Checked last of the four. It drives the same three AI renderers with the same No1 materials
    /// as the two AI types above.
    /// </summary>
    public AIBigTankProperty_RealTank AIbigTankProperty_RealTank;
    /// <summary>
    /// The three AITank renderers without the _Real suffix are painted when gameType is "Mini" and
    /// have their GameObjects destroyed when it is "Real". All three must be assigned for either
    /// path to run.
    /// </summary>
    public Renderer AITankBody01;
    public Renderer AITankGun01;
    public Renderer AITankTurret01;
    /// <summary>
    /// Player renderers for six model variants. The number in each name matches the material index
    /// it receives, so tankBody03 always gets a No3 material. The parts differ per variant: 04 has
    /// no gun, and 02 has no turret but three body pieces.
    /// </summary>
    public Renderer tankBody01;
    public Renderer tankGun01;
    public Renderer tankTurret01;
    /// <summary>
    /// Variant 02 splits its body across three renderers, and all three take the same No2 material.
    /// </summary>
    public Renderer tankBody02;
    public Renderer tankBody02_01;
    public Renderer tankBody02_02;
    public Renderer tankGun02;
    public Renderer tankBody03;
    public Renderer tankGun03;
    public Renderer tankTurret03;
    public Renderer tankBody04;
    public Renderer tankTurret04;
    public Renderer tankBody05;
    public Renderer tankGun05;
    public Renderer tankTurret05;
    public Renderer tankBody06;
    public Renderer tankBody06_01;
    public Renderer tankTurret06;
    /// <summary>
    /// The _Real renderers mirror the plain ones one for one. gameType "Real" paints these and
    /// destroys the plain counterparts, and "Mini" does the reverse.
    /// </summary>
    public Renderer AITankBody01_Real;
    public Renderer AITankGun01_Real;
    public Renderer AITankTurret01_Real;
    /// <summary>
    /// The eighteen player _Real renderers pair with the eighteen plain ones above. For example,
    /// tankBody01 and tankBody01_Real together appear in eight material assignments and four
    /// Destroy calls across Update, so a new part needs entries in all of those places.
    /// </summary>
    public Renderer tankBody01_Real;
    public Renderer tankGun01_Real;
    public Renderer tankTurret01_Real;
    public Renderer tankBody02_Real;
    public Renderer tankBody02_01_Real;
    public Renderer tankBody02_02_Real;
    public Renderer tankGun02_Real;
    public Renderer tankBody03_Real;
    public Renderer tankGun03_Real;
    public Renderer tankTurret03_Real;
    public Renderer tankBody04_Real;
    public Renderer tankTurret04_Real;
    public Renderer tankBody05_Real;
    public Renderer tankGun05_Real;
    public Renderer tankTurret05_Real;
    public Renderer tankBody06_Real;
    public Renderer tankBody06_01_Real;
    public Renderer tankTurret06_Real;
    /// <summary>
    /// Becomes true only after a team of exactly "A" or "B" has been matched and its materials
    /// assigned. Until then Update repeats the whole selection every frame.
    /// </summary>
    public bool is_ChangeFinish;
    /// <summary>
    /// Re-reads the scene name, game type, property components and team string on each frame until
    /// one branch sets is_ChangeFinish. Nothing else in the class resets the flag.
    /// </summary>
    public virtual void Update()
    {
        // Once the flag is true the method does nothing, so later changes to team, gameType or
        // scene no longer affect colours.
        if (!is_ChangeFinish)
        {
            // Only a scene named exactly "RealTank_Modern" reads StaticSceneObj_RealTank. Every
            // other scene falls to the else branch, which reads StaticSceneObj through identically
            // named fields.
            if (Application.loadedLevelName == "RealTank_Modern")
            {
                // A gameType other than "Mini" or "Real" matches neither branch, so nothing is
                // painted or destroyed and the flag stays false.
                if (Game_Information.gameType == "Mini")
                {
                    // The component checks form a priority order: a player component wins over any
                    // AI component on the same GameObject.
                    if (GetComponent<PlayerProperty>() != null)
                    {
                        // GetComponent is called twice for this type, once for the null test and
                        // once here to store the result.
                        playerProperty = GetComponent<PlayerProperty>();
                        // The comparison is exact and case-sensitive, so "a" or an empty string
                        // matches neither team and leaves the flag unset.
                        if (playerProperty.playerteam == "A")
                        {
                            // Each variant number selects its own material. Variant 01 parts get
                            // playerTankMaterial_No1_Blue, and variant 06 parts further down get
                            // playerTankMaterial_No6_Blue.
                            tankBody01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            tankGun01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            tankTurret01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            // All four variant-02 renderers, body pieces and gun alike, share the
                            // No2 material.
                            tankBody02.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Blue;

                            tankBody02_01.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Blue;

                            tankBody02_02.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Blue;

                            tankGun02.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Blue;

                            tankBody03.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Blue;

                            tankGun03.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Blue;

                            tankTurret03.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Blue;

                            // Variant 04 receives only a body and turret assignment because it has
                            // no gun renderer.
                            tankBody04.material = StaticSceneObj_RealTank.playerTankMaterial_No4_Blue;

                            tankTurret04.material = StaticSceneObj_RealTank.playerTankMaterial_No4_Blue;

                            tankBody05.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Blue;

                            tankGun05.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Blue;

                            tankTurret05.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Blue;

                            // Variant 06 has two body renderers and a turret, with no gun.
                            tankBody06.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Blue;

                            tankBody06_01.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Blue;

                            tankTurret06.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Blue;
                            // Set only after all eighteen assignments. If an unassigned renderer
                            // field stops the method earlier, the flag stays false and the branch
                            // runs again next frame.
                            is_ChangeFinish = true;
                        }
                        else if (playerProperty.playerteam == "B")
                        {
                            // Team "B" mirrors the blue block line for line, replacing each _Blue
                            // material with the _Red material of the same number.
                            tankBody01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            tankGun01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            tankTurret01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            tankBody02.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Red;

                            tankBody02_01.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Red;

                            tankBody02_02.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Red;

                            tankGun02.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Red;

                            tankBody03.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Red;

                            tankGun03.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Red;

                            tankTurret03.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Red;

                            tankBody04.material = StaticSceneObj_RealTank.playerTankMaterial_No4_Red;

                            tankTurret04.material = StaticSceneObj_RealTank.playerTankMaterial_No4_Red;

                            tankBody05.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Red;

                            tankGun05.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Red;

                            tankTurret05.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Red;

                            tankBody06.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Red;

                            tankBody06_01.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Red;

                            tankTurret06.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Red;
                            is_ChangeFinish = true;
                        }
                        // These deletions run whether or not the team matched. With a team other
                        // than "A" or "B", the _Real objects are still destroyed while the flag
                        // stays false. Unity's Destroy removes each GameObject, with its children,
                        // at the end of the current frame rather than immediately.
                        Destroy(tankBody01_Real.gameObject);

                        Destroy(tankGun01_Real.gameObject);

                        Destroy(tankTurret01_Real.gameObject);

                        Destroy(tankBody02_Real.gameObject);

                        Destroy(tankBody02_01_Real.gameObject);

                        Destroy(tankBody02_02_Real.gameObject);

                        Destroy(tankGun02_Real.gameObject);

                        Destroy(tankBody03_Real.gameObject);

                        Destroy(tankGun03_Real.gameObject);

                        Destroy(tankTurret03_Real.gameObject);

                        Destroy(tankBody04_Real.gameObject);

                        Destroy(tankTurret04_Real.gameObject);

                        Destroy(tankBody05_Real.gameObject);

                        Destroy(tankGun05_Real.gameObject);

                        Destroy(tankTurret05_Real.gameObject);

                        Destroy(tankBody06_Real.gameObject);

                        Destroy(tankBody06_01_Real.gameObject);

                        Destroy(tankTurret06_Real.gameObject);
                    }
                    else if (GetComponent<AITankProperty>() != null)
                    {
                        // With no player component, an AITankProperty makes this an AI tank. AI
                        // tanks use only the three AITank renderers and always the No1 materials.
                        AItankProperty = GetComponent<AITankProperty>();
                        // AI components expose their side as team rather than playerteam, but the
                        // same "A" and "B" strings map to blue and red.
                        if (AItankProperty.team == "A")
                        {
                            // The AI tank takes its colour from the playerTankMaterial_No1 fields;
                            // the class has no separate AI material.
                            AITankBody01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankGun01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankTurret01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AItankProperty.team == "B")
                        {
                            AITankBody01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankGun01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankTurret01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Only the three AITank _Real objects are removed here. The eighteen
                        // player renderer fields are neither painted nor destroyed on an AI tank.
                        Destroy(AITankBody01_Real.gameObject);

                        Destroy(AITankGun01_Real.gameObject);

                        Destroy(AITankTurret01_Real.gameObject);
                    }
                    else if (GetComponent<AIBigTankProperty>() != null)
                    {
                        // Handled exactly like AITankProperty: same renderers, same No1 materials
                        // and the same deletion of the _Real trio.
                        AIbigTankProperty = GetComponent<AIBigTankProperty>();
                        if (AIbigTankProperty.team == "A")
                        {
                            AITankBody01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankGun01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankTurret01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AIbigTankProperty.team == "B")
                        {
                            AITankBody01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankGun01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankTurret01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Identical to the AITankProperty deletions, so changes to the AI model
                        // parts must be copied into every AI branch.
                        Destroy(AITankBody01_Real.gameObject);

                        Destroy(AITankGun01_Real.gameObject);

                        Destroy(AITankTurret01_Real.gameObject);
                    }
                    else if (GetComponent<AIBigTankProperty_RealTank>() != null)
                    {
                        // The fourth and last check. A GameObject with none of the four components
                        // is left untouched and checked again on the next frame.
                        AIbigTankProperty_RealTank = GetComponent<AIBigTankProperty_RealTank>();
                        if (AIbigTankProperty_RealTank.team == "A")
                        {
                            AITankBody01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankGun01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankTurret01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AIbigTankProperty_RealTank.team == "B")
                        {
                            AITankBody01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankGun01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankTurret01.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // With this block, each of the three AI component types in Mini mode ends
                        // with the same three Destroy calls.
                        Destroy(AITankBody01_Real.gameObject);

                        Destroy(AITankGun01_Real.gameObject);

                        Destroy(AITankTurret01_Real.gameObject);
                    }
                }
                else if (Game_Information.gameType == "Real")
                {
                    // The "Real" branch mirrors "Mini": colours go onto the _Real renderers, and
                    // the plain renderers' GameObjects are destroyed.
                    if (GetComponent<PlayerProperty>() != null)
                    {

                        playerProperty = GetComponent<PlayerProperty>();
                        // Worked example: in "RealTank_Modern" with gameType "Real" and playerteam
                        // "A", tankBody04_Real and tankTurret04_Real both receive
                        // StaticSceneObj_RealTank.playerTankMaterial_No4_Blue, and tankBody04 and
                        // tankTurret04 are destroyed.
                        if (playerProperty.playerteam == "A")
                        {
                            // Same numbering rule as the plain set: the variant number in the
                            // renderer name picks the material index.
                            tankBody01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            tankGun01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            tankTurret01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            tankBody02_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Blue;

                            tankBody02_01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Blue;

                            tankBody02_02_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Blue;

                            tankGun02_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Blue;

                            tankBody03_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Blue;

                            tankGun03_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Blue;

                            tankTurret03_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Blue;

                            tankBody04_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No4_Blue;

                            tankTurret04_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No4_Blue;

                            tankBody05_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Blue;

                            tankGun05_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Blue;

                            tankTurret05_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Blue;

                            tankBody06_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Blue;

                            tankBody06_01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Blue;

                            tankTurret06_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (playerProperty.playerteam == "B")
                        {
                            // Red counterpart of the block above, using the same eighteen _Real
                            // renderers.
                            tankBody01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            tankGun01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            tankTurret01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            tankBody02_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Red;

                            tankBody02_01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Red;

                            tankBody02_02_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Red;

                            tankGun02_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No2_Red;

                            tankBody03_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Red;

                            tankGun03_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Red;

                            tankTurret03_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No3_Red;

                            tankBody04_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No4_Red;

                            tankTurret04_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No4_Red;

                            tankBody05_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Red;

                            tankGun05_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Red;

                            tankTurret05_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No5_Red;

                            tankBody06_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Red;

                            tankBody06_01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Red;

                            tankTurret06_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No6_Red;
                            is_ChangeFinish = true;
                        }
                        // The plain player renderers are destroyed here, the opposite set from the
                        // "Mini" branch. After this frame those fields refer to destroyed objects,
                        // and any code that reads them would find them gone.
                        Destroy(tankBody01.gameObject);

                        Destroy(tankGun01.gameObject);

                        Destroy(tankTurret01.gameObject);

                        Destroy(tankBody02.gameObject);

                        Destroy(tankBody02_01.gameObject);

                        Destroy(tankBody02_02.gameObject);

                        Destroy(tankGun02.gameObject);

                        Destroy(tankBody03.gameObject);

                        Destroy(tankGun03.gameObject);

                        Destroy(tankTurret03.gameObject);

                        Destroy(tankBody04.gameObject);

                        Destroy(tankTurret04.gameObject);

                        Destroy(tankBody05.gameObject);

                        Destroy(tankGun05.gameObject);

                        Destroy(tankTurret05.gameObject);

                        Destroy(tankBody06.gameObject);

                        Destroy(tankBody06_01.gameObject);

                        Destroy(tankTurret06.gameObject);
                    }
                    else if (GetComponent<AITankProperty>() != null)
                    {
                        // An AI tank in "Real" mode: the _Real trio is painted and the plain trio
                        // is removed.
                        AItankProperty = GetComponent<AITankProperty>();
                        if (AItankProperty.team == "A")
                        {
                            // The same No1 material as in Mini mode, now applied to the _Real
                            // body, gun and turret.
                            AITankBody01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankGun01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankTurret01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AItankProperty.team == "B")
                        {
                            AITankBody01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankGun01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankTurret01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Removes the plain AI parts, which are the ones the Mini branch keeps.
                        Destroy(AITankBody01.gameObject);

                        Destroy(AITankGun01.gameObject);

                        Destroy(AITankTurret01.gameObject);
                    }
                    else if (GetComponent<AIBigTankProperty>() != null)
                    {
                        // The big AI tank in Real mode follows the same path as AITankProperty.
                        AIbigTankProperty = GetComponent<AIBigTankProperty>();
                        if (AIbigTankProperty.team == "A")
                        {
                            AITankBody01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankGun01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankTurret01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AIbigTankProperty.team == "B")
                        {
                            AITankBody01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankGun01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankTurret01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Same three plain AI objects as in the branch above.
                        Destroy(AITankBody01.gameObject);

                        Destroy(AITankGun01.gameObject);

                        Destroy(AITankTurret01.gameObject);
                    }
                    else if (GetComponent<AIBigTankProperty_RealTank>() != null)
                    {
                        // The last AI type in Real mode. It shares renderers, materials and
                        // deletions with the other two.
                        AIbigTankProperty_RealTank = GetComponent<AIBigTankProperty_RealTank>();
                        if (AIbigTankProperty_RealTank.team == "A")
                        {
                            AITankBody01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankGun01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;

                            AITankTurret01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AIbigTankProperty_RealTank.team == "B")
                        {
                            AITankBody01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankGun01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;

                            AITankTurret01_Real.material = StaticSceneObj_RealTank.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Ends the "RealTank_Modern" branch. Every combination of mode and
                        // component that matches a team has now set the flag.
                        Destroy(AITankBody01.gameObject);

                        Destroy(AITankGun01.gameObject);

                        Destroy(AITankTurret01.gameObject);
                    }
                }
            }
            else
            {
                // Every scene other than "RealTank_Modern" lands here. The structure is the same
                // as the branch above, with only the material holder changed to StaticSceneObj.
                if (Game_Information.gameType == "Mini")
                {
                    // Same priority as before: player first, then the three AI component types in
                    // the same order.
                    if (GetComponent<PlayerProperty>() != null)
                    {
                        playerProperty = GetComponent<PlayerProperty>();
                        // The team strings and case-sensitive comparison match the other scene
                        // branch.
                        if (playerProperty.playerteam == "A")
                        {
                            // Worked example: outside "RealTank_Modern" with gameType "Mini" and
                            // playerteam "A", tankGun05 gets
                            // StaticSceneObj.playerTankMaterial_No5_Blue, and tankGun05_Real's
                            // GameObject is destroyed a few lines below.
                            tankBody01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            tankGun01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            tankTurret01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            tankBody02.material = StaticSceneObj.playerTankMaterial_No2_Blue;

                            tankBody02_01.material = StaticSceneObj.playerTankMaterial_No2_Blue;

                            tankBody02_02.material = StaticSceneObj.playerTankMaterial_No2_Blue;

                            tankGun02.material = StaticSceneObj.playerTankMaterial_No2_Blue;

                            tankBody03.material = StaticSceneObj.playerTankMaterial_No3_Blue;

                            tankGun03.material = StaticSceneObj.playerTankMaterial_No3_Blue;

                            tankTurret03.material = StaticSceneObj.playerTankMaterial_No3_Blue;

                            tankBody04.material = StaticSceneObj.playerTankMaterial_No4_Blue;

                            tankTurret04.material = StaticSceneObj.playerTankMaterial_No4_Blue;

                            tankBody05.material = StaticSceneObj.playerTankMaterial_No5_Blue;

                            tankGun05.material = StaticSceneObj.playerTankMaterial_No5_Blue;

                            tankTurret05.material = StaticSceneObj.playerTankMaterial_No5_Blue;

                            tankBody06.material = StaticSceneObj.playerTankMaterial_No6_Blue;

                            tankBody06_01.material = StaticSceneObj.playerTankMaterial_No6_Blue;

                            tankTurret06.material = StaticSceneObj.playerTankMaterial_No6_Blue;
                            // As in the other scene, the flag is set only after the full blue set
                            // has been assigned.
                            is_ChangeFinish = true;
                        }
                        else if (playerProperty.playerteam == "B")
                        {
                            // Red set from StaticSceneObj, numbered the same way as the blue set.
                            tankBody01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            tankGun01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            tankTurret01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            tankBody02.material = StaticSceneObj.playerTankMaterial_No2_Red;

                            tankBody02_01.material = StaticSceneObj.playerTankMaterial_No2_Red;

                            tankBody02_02.material = StaticSceneObj.playerTankMaterial_No2_Red;

                            tankGun02.material = StaticSceneObj.playerTankMaterial_No2_Red;

                            tankBody03.material = StaticSceneObj.playerTankMaterial_No3_Red;

                            tankGun03.material = StaticSceneObj.playerTankMaterial_No3_Red;

                            tankTurret03.material = StaticSceneObj.playerTankMaterial_No3_Red;

                            tankBody04.material = StaticSceneObj.playerTankMaterial_No4_Red;

                            tankTurret04.material = StaticSceneObj.playerTankMaterial_No4_Red;

                            tankBody05.material = StaticSceneObj.playerTankMaterial_No5_Red;

                            tankGun05.material = StaticSceneObj.playerTankMaterial_No5_Red;

                            tankTurret05.material = StaticSceneObj.playerTankMaterial_No5_Red;

                            tankBody06.material = StaticSceneObj.playerTankMaterial_No6_Red;

                            tankBody06_01.material = StaticSceneObj.playerTankMaterial_No6_Red;

                            tankTurret06.material = StaticSceneObj.playerTankMaterial_No6_Red;
                            is_ChangeFinish = true;
                        }
                        // These are the same eighteen _Real removals as in the "RealTank_Modern"
                        // Mini branch, so an edit to this list must be matched there.
                        Destroy(tankBody01_Real.gameObject);

                        Destroy(tankGun01_Real.gameObject);

                        Destroy(tankTurret01_Real.gameObject);

                        Destroy(tankBody02_Real.gameObject);

                        Destroy(tankBody02_01_Real.gameObject);

                        Destroy(tankBody02_02_Real.gameObject);

                        Destroy(tankGun02_Real.gameObject);

                        Destroy(tankBody03_Real.gameObject);

                        Destroy(tankGun03_Real.gameObject);

                        Destroy(tankTurret03_Real.gameObject);

                        Destroy(tankBody04_Real.gameObject);

                        Destroy(tankTurret04_Real.gameObject);

                        Destroy(tankBody05_Real.gameObject);

                        Destroy(tankGun05_Real.gameObject);

                        Destroy(tankTurret05_Real.gameObject);

                        Destroy(tankBody06_Real.gameObject);

                        Destroy(tankBody06_01_Real.gameObject);

                        Destroy(tankTurret06_Real.gameObject);
                    }
                    else if (GetComponent<AITankProperty>() != null)
                    {
                        // An AI tank outside "RealTank_Modern" in Mini mode keeps the plain trio.
                        AItankProperty = GetComponent<AITankProperty>();
                        if (AItankProperty.team == "A")
                        {
                            // AI tanks still take the player No1 materials here, now read from
                            // StaticSceneObj.
                            AITankBody01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankGun01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankTurret01.material = StaticSceneObj.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AItankProperty.team == "B")
                        {
                            AITankBody01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankGun01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankTurret01.material = StaticSceneObj.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Runs even when the team matched neither "A" nor "B".
                        Destroy(AITankBody01_Real.gameObject);

                        Destroy(AITankGun01_Real.gameObject);

                        Destroy(AITankTurret01_Real.gameObject);
                    }
                    else if (GetComponent<AIBigTankProperty>() != null)
                    {
                        // AIBigTankProperty mirrors the AITankProperty block directly above.
                        AIbigTankProperty = GetComponent<AIBigTankProperty>();
                        if (AIbigTankProperty.team == "A")
                        {
                            AITankBody01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankGun01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankTurret01.material = StaticSceneObj.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AIbigTankProperty.team == "B")
                        {
                            AITankBody01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankGun01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankTurret01.material = StaticSceneObj.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Same three _Real deletions as in the other AI Mini blocks.
                        Destroy(AITankBody01_Real.gameObject);

                        Destroy(AITankGun01_Real.gameObject);

                        Destroy(AITankTurret01_Real.gameObject);
                    }
                    else if (GetComponent<AIBigTankProperty_RealTank>() != null)
                    {
                        // The fourth component type in Mini mode outside "RealTank_Modern".
                        AIbigTankProperty_RealTank = GetComponent<AIBigTankProperty_RealTank>();
                        if (AIbigTankProperty_RealTank.team == "A")
                        {
                            AITankBody01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankGun01.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankTurret01.material = StaticSceneObj.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AIbigTankProperty_RealTank.team == "B")
                        {
                            AITankBody01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankGun01.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankTurret01.material = StaticSceneObj.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Each Mini-mode AI block in both scene branches deletes exactly these
                        // three _Real objects.
                        Destroy(AITankBody01_Real.gameObject);

                        Destroy(AITankGun01_Real.gameObject);

                        Destroy(AITankTurret01_Real.gameObject);
                    }
                }
                else if (Game_Information.gameType == "Real")
                {
                    // Real mode outside "RealTank_Modern": paints the _Real player set from
                    // StaticSceneObj and removes the plain set.
                    if (GetComponent<PlayerProperty>() != null)
                    {
                        playerProperty = GetComponent<PlayerProperty>();
                        // Case-sensitive match on "A", the same as every other team check.
                        if (playerProperty.playerteam == "A")
                        {
                            // Worked example: with playerteam "A" here, tankBody06_01_Real
                            // receives StaticSceneObj.playerTankMaterial_No6_Blue, and
                            // tankBody06_01 is destroyed further down.
                            tankBody01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            tankGun01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            tankTurret01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            tankBody02_Real.material = StaticSceneObj.playerTankMaterial_No2_Blue;

                            tankBody02_01_Real.material = StaticSceneObj.playerTankMaterial_No2_Blue;

                            tankBody02_02_Real.material = StaticSceneObj.playerTankMaterial_No2_Blue;

                            tankGun02_Real.material = StaticSceneObj.playerTankMaterial_No2_Blue;

                            tankBody03_Real.material = StaticSceneObj.playerTankMaterial_No3_Blue;

                            tankGun03_Real.material = StaticSceneObj.playerTankMaterial_No3_Blue;

                            tankTurret03_Real.material = StaticSceneObj.playerTankMaterial_No3_Blue;

                            tankBody04_Real.material = StaticSceneObj.playerTankMaterial_No4_Blue;

                            tankTurret04_Real.material = StaticSceneObj.playerTankMaterial_No4_Blue;

                            tankBody05_Real.material = StaticSceneObj.playerTankMaterial_No5_Blue;

                            tankGun05_Real.material = StaticSceneObj.playerTankMaterial_No5_Blue;

                            tankTurret05_Real.material = StaticSceneObj.playerTankMaterial_No5_Blue;

                            tankBody06_Real.material = StaticSceneObj.playerTankMaterial_No6_Blue;

                            tankBody06_01_Real.material = StaticSceneObj.playerTankMaterial_No6_Blue;

                            tankTurret06_Real.material = StaticSceneObj.playerTankMaterial_No6_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (playerProperty.playerteam == "B")
                        {
                            // Red variant of the _Real player set, with the numbering unchanged.
                            tankBody01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            tankGun01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            tankTurret01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            tankBody02_Real.material = StaticSceneObj.playerTankMaterial_No2_Red;

                            tankBody02_01_Real.material = StaticSceneObj.playerTankMaterial_No2_Red;

                            tankBody02_02_Real.material = StaticSceneObj.playerTankMaterial_No2_Red;

                            tankGun02_Real.material = StaticSceneObj.playerTankMaterial_No2_Red;

                            tankBody03_Real.material = StaticSceneObj.playerTankMaterial_No3_Red;

                            tankGun03_Real.material = StaticSceneObj.playerTankMaterial_No3_Red;

                            tankTurret03_Real.material = StaticSceneObj.playerTankMaterial_No3_Red;

                            tankBody04_Real.material = StaticSceneObj.playerTankMaterial_No4_Red;

                            tankTurret04_Real.material = StaticSceneObj.playerTankMaterial_No4_Red;

                            tankBody05_Real.material = StaticSceneObj.playerTankMaterial_No5_Red;

                            tankGun05_Real.material = StaticSceneObj.playerTankMaterial_No5_Red;

                            tankTurret05_Real.material = StaticSceneObj.playerTankMaterial_No5_Red;

                            tankBody06_Real.material = StaticSceneObj.playerTankMaterial_No6_Red;

                            tankBody06_01_Real.material = StaticSceneObj.playerTankMaterial_No6_Red;

                            tankTurret06_Real.material = StaticSceneObj.playerTankMaterial_No6_Red;
                            is_ChangeFinish = true;
                        }
                        // Same eighteen plain deletions as the Real branch of "RealTank_Modern".
                        Destroy(tankBody01.gameObject);

                        Destroy(tankGun01.gameObject);

                        Destroy(tankTurret01.gameObject);

                        Destroy(tankBody02.gameObject);

                        Destroy(tankBody02_01.gameObject);

                        Destroy(tankBody02_02.gameObject);

                        Destroy(tankGun02.gameObject);

                        Destroy(tankBody03.gameObject);

                        Destroy(tankGun03.gameObject);

                        Destroy(tankTurret03.gameObject);

                        Destroy(tankBody04.gameObject);

                        Destroy(tankTurret04.gameObject);

                        Destroy(tankBody05.gameObject);

                        Destroy(tankGun05.gameObject);

                        Destroy(tankTurret05.gameObject);

                        Destroy(tankBody06.gameObject);

                        Destroy(tankBody06_01.gameObject);

                        Destroy(tankTurret06.gameObject);
                    }
                    else if (GetComponent<AITankProperty>() != null)
                    {
                        // AI tank in Real mode outside "RealTank_Modern": the _Real trio is
                        // painted.
                        AItankProperty = GetComponent<AITankProperty>();
                        if (AItankProperty.team == "A")
                        {
                            // The No1 material comes from StaticSceneObj here rather than from
                            // StaticSceneObj_RealTank.
                            AITankBody01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankGun01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankTurret01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AItankProperty.team == "B")
                        {
                            AITankBody01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankGun01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankTurret01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Removes the plain AI trio, matching the other Real-mode AI blocks.
                        Destroy(AITankBody01.gameObject);

                        Destroy(AITankGun01.gameObject);

                        Destroy(AITankTurret01.gameObject);
                    }
                    else if (GetComponent<AIBigTankProperty>() != null)
                    {
                        // The big AI tank in Real mode shares the AITankProperty path.
                        AIbigTankProperty = GetComponent<AIBigTankProperty>();
                        if (AIbigTankProperty.team == "A")
                        {
                            // The same three _Real renderers and No1 material as in the block
                            // above.
                            AITankBody01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankGun01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankTurret01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AIbigTankProperty.team == "B")
                        {
                            AITankBody01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankGun01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankTurret01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // Identical deletions to the AITankProperty block above.
                        Destroy(AITankBody01.gameObject);

                        Destroy(AITankGun01.gameObject);

                        Destroy(AITankTurret01.gameObject);
                    }
                    else if (GetComponent<AIBigTankProperty_RealTank>() != null)
                    {
                        // The last component checked in the last branch. With none of the four
                        // components present, nothing happens and the check repeats on the next
                        // frame.
                        AIbigTankProperty_RealTank = GetComponent<AIBigTankProperty_RealTank>();
                        if (AIbigTankProperty_RealTank.team == "A")
                        {
                            // Blue No1 material on the _Real trio, as in every other "A" AI branch
                            // of Real mode.
                            AITankBody01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankGun01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;

                            AITankTurret01_Real.material = StaticSceneObj.playerTankMaterial_No1_Blue;
                            is_ChangeFinish = true;
                        }
                        else if (AIbigTankProperty_RealTank.team == "B")
                        {
                            AITankBody01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankGun01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;

                            AITankTurret01_Real.material = StaticSceneObj.playerTankMaterial_No1_Red;
                            is_ChangeFinish = true;
                        }
                        // The last of twelve AI deletion blocks (two scene branches, two modes,
                        // three AI component types). Each one removes the trio that its mode does
                        // not paint.
                        Destroy(AITankBody01.gameObject);

                        Destroy(AITankGun01.gameObject);

                        Destroy(AITankTurret01.gameObject);
                    }
                }
            }
        }
    }
}
