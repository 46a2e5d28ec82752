/*
 * Runs the touch input for the main menu and the versus-computer menu of a tank game. Each frame
 * it taps screen points with a raycast and dispatches on the collider's name or tag. A hit either
 * changes menu frames, starts matchmaking or a local server through the shared NConnect and
 * Network_Information state, or moves a carousel. Start must run first: it caches the network
 * components and the child lists, and decides whether the first-play login wall stays up. Update
 * also polls purchase flags raised elsewhere. It eases the tank carousel or the stage page toward
 * target positions that the tap handlers set.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using Boo;

[Serializable]
public class MainMenuTouch : MonoBehaviour
{
    /// <summary>
    /// Accepts 1 to 12 characters, each an ASCII letter, digit or underscore, across the whole
    /// string. For example "Tank_01" passes, while "my tank" fails on the space.
    /// </summary>
    public Regex rgx = new Regex("^[a-zA-Z0-9_]{1,12}$");
    /// <summary>
    /// One keyboard instance serves both the user-name field and the friend-name field. The two
    /// is_keyboardOpen flags decide which label receives its text when it reports done.
    /// </summary>
    public TouchScreenKeyboard keyboard;

    public TankShowRotate tankShowRotate;
    public InstantiatePlayer instantiatePlayer;
    public PlayerInfoShow playerInfoShow;
    public NConnect nConnect;
    public SceneControl sceneControl;

    bool is_two = true;
    /// <summary>
    /// While true, Update handles only the user-name field and the confirm button, and every other
    /// menu tap is ignored until a valid name is saved.
    /// </summary>
    public bool is_FristPlay;

    //tankstat pos
    public Transform tankBox;
    public Transform left;
    public Transform right;
    public Transform connectObj;
    Transform[] connectObjChild;
    public Transform unlockFont;
    Transform[] unlockFontChild;
    public Transform lv30Font;
    Transform[] lv30FontChild;
    public Transform restore;
    Transform[] restoreChild;
    /// <summary>
    /// Target x for tankBox. Each Left tap adds 60 and each Right tap subtracts 60, and Update
    /// lerps the box toward this value.
    /// </summary>
    float newPos_x;

    public AudioSource touchButtonSound;

    public exSpriteFont localSceneLevel;

    public GameObject loadingWall;
    public GameObject loadingWallFont;

    public GameObject[] loadingWallGroup;

    public GameObject[] warningWallGroup;

    public GameObject loginWall;
    public exSpriteFont userNameFont;
    public exSpriteFont messageFont;
    public exSpriteFont playerName;
    public GameObject[] buttons;
    /// <summary>
    /// Set only by Registration. The confirm handler reads it right after calling Registration to
    /// decide whether to save the name.
    /// </summary>
    bool matchSucceed;
    bool is_keyboardOpen;

    public GameObject[] playWithFriendFrame;
    public GameObject[] JoinFrame;
    public GameObject[] warningFrame;
    public exSpriteFont friendNameText;
    public bool is_keyboardOpen_PlayWithFriend;

    public GameObject chooseScene;

    /// <summary>
    /// Blocks stage-button taps while the stage page is sliding. It is cleared by CanStageLevel one
    /// second after a page change.
    /// </summary>
    bool is_ClickLeftRightButton;

    public GameObject stageLevelFont;

    /// <summary>
    /// Counts ShowRoom taps inside a two-second window. testTimeControl resets it.
    /// </summary>
    int testTime;

    public Transform jiuGongGeLeftButton;
    public Transform jiuGongGeRightButton;

    public GameObject jiuGongGePage;

    /// <summary>
    /// Filled in Start only in the VSPCMenu scene. StageLevelButton and StageRealLevelButton read
    /// it.
    /// </summary>
    exSpriteBorder[] stageLevelButtonBorder;
    public exGUIBorder stageLevelButtonUnLock;
    public exAtlas stageLevelButtonExAtlas;

    /// <summary>
    /// Current stage page, kept between 1 and 3 by the page-button handlers.
    /// </summary>
    int pageNum = 1;

    /// <summary>
    /// Target local x for jiuGongGePage. It moves 20 per page step, and Update lerps toward it.
    /// </summary>
    float newPaGePos_x;


    /// <summary>
    /// Needs a scene object named "NetWork" that carries InstantiatePlayer, NConnect and
    /// SceneControl. The child caches built here are what CheckOwnTank later toggles.
    /// </summary>
    public virtual void Start()
    {
        instantiatePlayer = GameObject.Find("NetWork").GetComponent<InstantiatePlayer>();
        nConnect = GameObject.Find("NetWork").GetComponent<NConnect>();
        sceneControl = GameObject.Find("NetWork").GetComponent<SceneControl>();
        is_two = true;
        
        // GetComponentsInChildren includes the parent's own Transform, so the loops below also
        // switch the root objects, not just their children.
        connectObjChild = connectObj.GetComponentsInChildren<Transform>();
        unlockFontChild = unlockFont.GetComponentsInChildren<Transform>();
        lv30FontChild = lv30Font.GetComponentsInChildren<Transform>();

        // The restore group is cached only in the MainMenu scene, so restoreChild stays null in
        // other scenes. CheckOwnTank, which reads it, is reached only from carousel taps and
        // purchase handling.
        if (Application.loadedLevelName == "MainMenu")
        {
            restoreChild = restore.GetComponentsInChildren<Transform>();
            foreach (Transform transform in restoreChild)
                transform.gameObject.active = false;
        }

        foreach (Transform transform in unlockFontChild)
            transform.gameObject.active = false;
        foreach (Transform transform in lv30FontChild)
            transform.gameObject.active = false;

        // Shows the stage after the last one passed. For example, if 7 stages have been passed,
        // lvNum and the label become 8. With none passed, they become 1.
        if (localSceneLevel != null)
            if (Player_Information.GetPassSceneLevel() == 0)
            {
                LocalSceneLevel_Information.lvNum = 1;
                localSceneLevel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(LocalSceneLevel_Information.lvNum, string.Empty);
            }
            else
            {
                LocalSceneLevel_Information.lvNum = Player_Information.GetPassSceneLevel() + 1;
                localSceneLevel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(LocalSceneLevel_Information.lvNum, string.Empty);
            }


        // "null" is used as the default when no name has been stored. Getting it back means the
        // player has never registered, so the menu buttons are hidden and the login wall is left
        // up.
        if (PlayerPrefs.GetString("PlayerName", "null") == "null")
        {
            is_FristPlay = true;
            HideButton();
        }
        else
            GameObject.Destroy(loginWall);

        // The stage buttons exist only on the versus-computer menu, so their borders are gathered
        // only there.
        if (Application.loadedLevelName == "VSPCMenu")
            stageLevelButtonBorder = jiuGongGePage.GetComponentsInChildren<exSpriteBorder>();
    }

    /// <summary>
    /// The work happens in a fixed order each frame. Purchase results are applied first, then
    /// finished keyboard input, then the sliding animation, and last a tap that ended this frame.
    /// </summary>
    public virtual void Update()
    {

        // These flags are set outside this class when a purchase completes. Clearing each flag
        // before acting makes the unlock run once per purchase, even though Update polls every
        // frame.
        if (GoogleIABEventListener.is_BuyTank == true)
        {
            GoogleIABEventListener.is_BuyTank = false;
            Player_Information.UnlockAllTank();
            CheckOwnTank();
        }

        if (GoogleIABEventListener.is_BuyExp == true)
        {
            GoogleIABEventListener.is_BuyExp = false;
            Player_Information.UnlockLv();
            playerInfoShow.playerExp.text = "max";
            playerInfoShow.playerLevel.text = "l30";
            Vector3 expScale = playerInfoShow.expLeft.localScale;
            expScale.x = playerInfoShow.X_size;
            playerInfoShow.expLeft.localScale = expScale;
            // The stats are derived from the level. At level 30 this gives HP 100 + 30×5 = 250,
            // attack 40 + 30×2 = 100 and speed 70 + 30 = 100.
            playerInfoShow.playerHP.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("HP : ", Player_Information.GetLevel() * 5 + 100);
            playerInfoShow.PlayerAtk.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("attack : ", Player_Information.GetLevel() * 2 + 40);
            playerInfoShow.PlayerSpd.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("speed : ", Player_Information.GetLevel() * 1 + 70);
            CheckOwnTank();
        }

        // The typed name goes through Registration, so an invalid entry comes back empty or cut to
        // 12 characters. The friend name below is copied unchanged.
        if (is_keyboardOpen == true && keyboard.done == true)
        {
                userNameFont.text = Registration(keyboard.text);
                is_keyboardOpen = false;

        }
        if (is_keyboardOpen_PlayWithFriend == true && keyboard.done == true)
        {
            friendNameText.text = keyboard.text;
            is_keyboardOpen_PlayWithFriend = false;
        }

        // Moving 10% of the remaining gap each frame gives an easing slide. For example, a 60-unit
        // gap shrinks to 54, then 48.6, and so on.
        if (Application.loadedLevelName == "MainMenu")
        {
            Vector3 boxPosition = tankBox.position;
            boxPosition.x = Mathf.Lerp(tankBox.position.x, newPos_x, (0.1f));
            tankBox.position = boxPosition;
        }
        else if (Application.loadedLevelName == "VSPCMenu")
        {
            Vector3 pagePosition = jiuGongGePage.transform.localPosition;
            pagePosition.x = Mathf.Lerp((jiuGongGePage.transform.localPosition.x), newPaGePos_x, (0.1f));
            jiuGongGePage.transform.localPosition = pagePosition;
        }

        // Acts when mouse button 0 is released. A ray from the main camera goes through the
        // pointer, and only the first collider hit is dispatched.
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {

                if (is_FristPlay == true)
                {
                    if (hit.collider.name == "Textfield_userName")
                    {
                        keyboard = TouchScreenKeyboard.Open(userNameFont.text, TouchScreenKeyboardType.Default);
                        is_keyboardOpen = true;
                    }
                    else if (hit.collider.name == "confirm")
                    {
                        // Confirm checks the current label text again, so a name that is still
                        // invalid is cleared or shortened and nothing is saved. A valid name is
                        // stored, the login wall is destroyed, the buttons return, and PlayerPrefs
                        // is flushed to disk.
                        userNameFont.text = Registration(userNameFont.text);

                        if (matchSucceed == true)
                        {
                            is_FristPlay = false;
                            Player_Information.SetPlayerName(userNameFont.text);
                            playerName.text = userNameFont.text;
                            GameObject.Destroy(loginWall);
                            ShowButton();
                            PlayerPrefs.Save();
                        }
                    }
                }
                else
                {
                    // Starts random 1-vs-1 matchmaking. The loading walls are shown, then the
                    // NConnect mode flags are reset so any earlier friend, host, versus-computer
                    // or cancel state does not carry over. The host list is then requested under
                    // the 1vs1 game-type string.
                    if (hit.collider.name == "1vs1")
                    {
                        AdMobAndroid.hideBanner(true);
                        foreach (GameObject wall in loadingWallGroup)
                            wall.active = true;

                        nConnect.is_VSPC = false;

                        nConnect.is_MatchCancel = false;
                        nConnect.is_PlayWithFriend = false;
                        nConnect.is_PlayWithFriendHost = false;

                        Network_Information.GetIs_PlayerWithFriend();

                        touchButtonSound.Play();
                        nConnect.tryingToConnectNumber = 0;
                        nConnect.FetchHostList("TankOfMini 1vs1");
                        Network_Information.SetPlayMode("TankOfMini 1vs1");

                        loadingWallFont.GetComponent<exSpriteFont>().text = "connecting";

                        // The player count matches the mode: 2 here and 4 for 2vs2.
                        Network_Information.SetPlayerNumber(2);
                        HideButton();
                    }

                    // Same sequence as 1vs1, but with the 2vs2 game-type string and four players.
                    if (hit.collider.name == "2vs2")
                    {
                        AdMobAndroid.hideBanner(true);
                        foreach (GameObject wall in loadingWallGroup)
                            wall.active = true;

                        nConnect.is_VSPC = false;

                        nConnect.is_MatchCancel = false;
                        nConnect.is_PlayWithFriend = false;
                        nConnect.is_PlayWithFriendHost = false;

                        Network_Information.GetIs_PlayerWithFriend();

                        touchButtonSound.Play();
                        nConnect.tryingToConnectNumber = 0;
                        nConnect.FetchHostList("TankOfMini 2vs2");
                        Network_Information.SetPlayMode("TankOfMini 2vs2");
                        loadingWallFont.GetComponent<exSpriteFont>().text = "connecting";
                        Network_Information.SetPlayerNumber(4);
                        HideButton();
                    }


                    // Tank numbers run from 1 to 8. Left does nothing at 1 apart from the sound
                    // and the arrow refresh.
                    if (hit.collider.name == "Left")
                    {
                        touchButtonSound.Play();
                        if (instantiatePlayer.tankNum != 1)
                        {
                            instantiatePlayer.tankNum = (instantiatePlayer.tankNum - 1);
                            // Subtracting -60 moves the target 60 to the right, which brings the
                            // previous tank into view. Right does the opposite.
                            newPos_x -= -60;
                            CheckOwnTank();
                            tankShowRotate.TankRotate(instantiatePlayer.tankNum);
                        }
                        ShowleftRightButton();
                    }
                    if (hit.collider.name == "Right")
                    {
                        touchButtonSound.Play();
                        if (instantiatePlayer.tankNum != 8)
                        {
                            instantiatePlayer.tankNum = (instantiatePlayer.tankNum + 1);
                            newPos_x += -60;
                            CheckOwnTank();
                            tankShowRotate.TankRotate(instantiatePlayer.tankNum);
                        }
                        ShowleftRightButton();
                    }

                    if (hit.collider.name == "VsPC")
                    {
                        touchButtonSound.Play();
                        Application.LoadLevel("VSPCMenu");
                    }

                    // Both this button and BuyExp request the same "maxlevel" product. The unlock
                    // itself happens in Update when the listener flag comes back.
                    if (hit.collider.name == "Lv30ToUnlock")
                    {
                        touchButtonSound.Play();
                        GoogleIAB.purchaseProduct("maxlevel");
                    }

                    if (hit.collider.name == "Buy")
                    {
                        touchButtonSound.Play();
                        GoogleIAB.purchaseProduct("buyalltanks");
                    }

                    if (hit.collider.name == "BuyExp")
                    {
                        touchButtonSound.Play();
                        GoogleIAB.purchaseProduct("maxlevel");
                    }

                    if (hit.collider.name == "Restore")
                    {
                        touchButtonSound.Play();
                    }


                    if (hit.collider.name == "Lv_Left")
                    {
                        touchButtonSound.Play();
                        // The local stage number has a lower bound of 1.
                        if (LocalSceneLevel_Information.lvNum > 1)
                            LocalSceneLevel_Information.lvNum -= 1;
                        localSceneLevel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(LocalSceneLevel_Information.lvNum, string.Empty);
                    }

                    if (hit.collider.name == "Lv_Right")
                    {
                        touchButtonSound.Play();
                        // Moves up only while lvNum is below 100 and not beyond the passed count.
                        // For example, with 5 stages passed, lvNum can reach 6 and no higher.
                        if (LocalSceneLevel_Information.lvNum < 100 && Player_Information.GetPassSceneLevel() >= LocalSceneLevel_Information.lvNum)
                            LocalSceneLevel_Information.lvNum += 1;
                        localSceneLevel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(LocalSceneLevel_Information.lvNum, string.Empty);
                    }

                    if (hit.collider.name == "Local Back")
                    {
                        touchButtonSound.Play();
                        Application.LoadLevel("MainMenu");
                    }

                    // Setting is_MatchCancel tells NConnect to stop matchmaking, and the menu
                    // returns with the banner shown again.
                    if (hit.collider.name == "MatchCancel")
                    {
                        touchButtonSound.Play();
                        AdMobAndroid.hideBanner(false);
                        nConnect.is_MatchCancel = true;
                        foreach (GameObject wall in loadingWallGroup)
                            wall.active = false;
                        ShowButton();
                    }
                    if (hit.collider.name == "WarningWallCancel")
                    {
                        touchButtonSound.Play();
                        foreach (GameObject wall in warningWallGroup)
                            wall.active = false;
                        ShowButton();
                    }
                    if (hit.collider.name == "WarningWallUpdate")
                    {
                        touchButtonSound.Play();
                        if (Game_Information.gameType == "Mini")
                            Application.OpenURL("market://details?id=com.example.tankofminiarena");
                        else if (Game_Information.gameType == "Real")
                            Application.OpenURL("market://details?id=com.example.tankautoinnewyork");
                    }

                    if (hit.collider.name == "PlayWithFriend1vs1")
                    {
                        touchButtonSound.Play();
                        AdMobAndroid.hideBanner(true);
                        HideButton();
                        foreach (GameObject frame in playWithFriendFrame)
                            frame.active = true;
                    }
                    if (hit.collider.name == "Host")
                    {
                        touchButtonSound.Play();
                        // The host path is refused when NConnect's hostDataComment says this
                        // device can only be a client. In that case the can-not-start-server
                        // warning is shown instead.
                        if (nConnect.hostDataComment != "Only as Client")
                        {
                            foreach (GameObject frame in playWithFriendFrame)
                                frame.active = false;
                            foreach (GameObject wall in loadingWallGroup)
                                wall.active = true;

                            nConnect.is_VSPC = false;

                            nConnect.is_MatchCancel = false;
                            nConnect.is_PlayWithFriend = true;
                            nConnect.is_PlayWithFriendHost = true;

                            nConnect.tryingToConnectNumber = 0;
                            nConnect.FetchHostList("TankOfMini 1vs1");
                            Network_Information.SetPlayMode("TankOfMini 1vs1");
                            Network_Information.SetIs_PlayerWithFriend(true);

                            loadingWallFont.GetComponent<exSpriteFont>().text = "connecting";

                            Network_Information.SetPlayerNumber(2);
                        }
                        else
                        {
                            // The black background frame is kept active so it stays behind the
                            // warning or join frame that replaces the others.
                            foreach (GameObject frame in playWithFriendFrame)
                                if (frame.name != "BlackBackGround")
                                    frame.active = false;
                            foreach (GameObject frame in warningFrame)
                                frame.active = true;
                        }
                    }
                    if (hit.collider.name == "Join")
                    {
                        touchButtonSound.Play();
                        foreach (GameObject frame in playWithFriendFrame)
                            if (frame.name != "BlackBackGround")
                                frame.active = false;
                        foreach (GameObject frame in JoinFrame)
                            frame.active = true;
                    }

                    if (hit.collider.name == "CancelHostOrJoin")
                    {
                        touchButtonSound.Play();
                        foreach (GameObject frame in playWithFriendFrame)
                            frame.active = false;
                        AdMobAndroid.hideBanner(false);
                        ShowButton();
                    }
                    if (hit.collider.name == "ConnectToFriend")
                    {
                        touchButtonSound.Play();
                        // An empty friend name is ignored, which keeps the join frame open until a
                        // name is typed.
                        if (friendNameText.text.Length > 0)
                        {
                            foreach (GameObject frame in playWithFriendFrame)
                                frame.active = false;
                            foreach (GameObject frame in JoinFrame)
                                frame.active = false;
                            foreach (GameObject wall in loadingWallGroup)
                                wall.active = true;


                            nConnect.is_VSPC = false;

                            nConnect.is_MatchCancel = false;
                            nConnect.is_PlayWithFriend = true;
                            nConnect.is_PlayWithFriendHost = false;
                            nConnect.tryingToConnectNumber = 0;
                            // The friend name is lowercased before the host list is fetched, so
                            // matching does not depend on the case the user typed.
                            nConnect.FetchHostList("TankOfMini 1vs1", friendNameText.text.ToLower());
                            Network_Information.SetPlayMode("TankOfMini 1vs1");
                            loadingWallFont.GetComponent<exSpriteFont>().text = "connecting";

                            Network_Information.SetPlayerNumber(2);
                        }
                    }
                    // Returns from the join frame to the full host-or-join frame.
                    if (hit.collider.name == "CancelConnectToFriend")
                    {
                        touchButtonSound.Play();
                        foreach (GameObject frame in JoinFrame)
                            frame.active = false;
                        foreach (GameObject frame in playWithFriendFrame)
                            frame.active = true;
                    }
                    // Opens the keyboard pre-filled with the current friend name. Update copies
                    // the result back once the keyboard reports done.
                    if (hit.collider.name == "Textfield_FriendName")
                    {
                        touchButtonSound.Play();
                        keyboard = TouchScreenKeyboard.Open(friendNameText.text, TouchScreenKeyboardType.Default);
                        is_keyboardOpen_PlayWithFriend = true;
                    }
                    if (hit.collider.name == "CancelCanNotStartServer")
                    {
                        touchButtonSound.Play();
                        foreach (GameObject frame in warningFrame)
                            frame.active = false;
                        ShowButton();
                    }

                    //JiuGongGe
                    if (hit.collider.name == "JiuGongGeLeftButton")
                    {
                        touchButtonSound.Play();
                        // Pages go from 1 to 3. Each page step shifts the target by 20 and locks
                        // stage taps.
                        if (pageNum > 1)
                        {
                            pageNum--;
                            newPaGePos_x += 20;
                            is_ClickLeftRightButton = true;
                            // The IsInvoking check keeps a burst of page taps from stacking
                            // timers. The lock then clears one second after the first tap of the
                            // burst.
                            if (!IsInvoking("CanStageLevel"))
                                Invoke("CanStageLevel", (1));
                        }
                        JiuGongGeShowleftRightButton();
                    }
                    if (hit.collider.name == "JiuGongGeRightButton")
                    {
                        touchButtonSound.Play();
                        if (pageNum < 3)
                        {
                            pageNum++;
                            newPaGePos_x -= 20;
                            is_ClickLeftRightButton = true;
                            if (!IsInvoking("CanStageLevel"))
                                Invoke("CanStageLevel", (1));
                        }
                        JiuGongGeShowleftRightButton();
                    }

                    // A stage button's number is read from its child sprite-font text. A stage is
                    // playable when it is at most one past the passed count. For example, with 4
                    // passed, stages 1 to 5 start.
                    if (hit.collider.tag == "Stage Level" && is_ClickLeftRightButton == false)
                    {
                        touchButtonSound.Play();
                        if (LocalSceneLevel_Information.is_PlayNewYork)
                        {
                            // The New York stage set uses its own passed count and its own level
                            // field, and it flags NConnect for that mode.
                            if (Player_Information.GetRealPassSceneLevel() + 1 >= int.Parse(hit.collider.GetComponentInChildren<exSpriteFont>().text))
                            {
                                LocalSceneLevel_Information.realTankLvNum = int.Parse(hit.collider.GetComponentInChildren<exSpriteFont>().text);
                                nConnect.is_VSPC_RealModern = true;
                                // Starts a local server that takes no remote connections, on the
                                // configured port. This is how a versus-computer game begins.
                                Network.InitializeServer(0, Network_Information.GetConnectPort());
                            }
                        }
                        else if (Player_Information.GetPassSceneLevel() + 1 >= int.Parse(hit.collider.GetComponentInChildren<exSpriteFont>().text))
                        {
                            // The mini stage set stores the chosen stage in lvNum and sets the
                            // plain versus-computer flag.
                            LocalSceneLevel_Information.lvNum = int.Parse(hit.collider.GetComponentInChildren<exSpriteFont>().text);
                            nConnect.is_VSPC = true;
                            Network.InitializeServer(0, Network_Information.GetConnectPort());
                        }
                    }


                    // Picking a stage set paints the unlocked buttons for that set and records the
                    // choice that the stage handler reads. It then removes the chooser and shows
                    // the page arrows and the stage title.
                    if (hit.collider.name == "NewYork")
                    {
                        touchButtonSound.Play();
                        StageRealLevelButton();
                        LocalSceneLevel_Information.is_PlayNewYork = true;
                        GameObject.Destroy(chooseScene);
                        JiuGongGeShowleftRightButton();
                        stageLevelFont.active = true;

                    }

                    if (hit.collider.name == "MiniOfTank")
                    {
                        touchButtonSound.Play();
                        StageLevelButton();
                        LocalSceneLevel_Information.is_PlayNewYork = false;
                        GameObject.Destroy(chooseScene);
                        JiuGongGeShowleftRightButton();
                        stageLevelFont.active = true;

                    }

                    if (hit.collider.name == "SoundButton")
                    {
                        touchButtonSound.Play();
                        // Toggles the menu music and saves the choice as 0 for off or 1 for on.
                        if (sceneControl.menuBGM.isPlaying)
                        {
                            sceneControl.menuBGM.Stop();
                            Player_Information.SetMenuBGM(0);
                        }
                        else
                        {
                            sceneControl.menuBGM.Play();
                            Player_Information.SetMenuBGM(1);
                        }
                    }
                    if (hit.collider.name == "ShowNewGameDownLoad")
                    {
                        touchButtonSound.Play();
                        if (Game_Information.gameType == "Mini")
                            Application.OpenURL("market://search?q=pub:Example Studio");
                        else if (Game_Information.gameType == "Real")
                            Application.OpenURL("market://search?q=pub:Example Studio");
                    }

                    if (hit.collider.name == "LvUpTo30")
                    {
                        touchButtonSound.Play();
                    }
                    if (hit.collider.name == "CleanData")
                    {
                        touchButtonSound.Play();
                    }

                    if (hit.collider.name == "UnlockAllTank")
                    {
                        touchButtonSound.Play();
                    }

                    if (hit.collider.name == "ShowRoom")
                    {
                        touchButtonSound.Play();
                        // Three ShowRoom taps within two seconds of the first one flip NConnect's
                        // test mode. For example, taps at 0 s, 0.5 s and 1 s toggle it. Taps at 0
                        // s, 1.5 s and 2.5 s do not, because the count resets at 2 s.
                        testTime ++;
                        if (nConnect.is_TestMode == true && testTime == 3)
                        {
                            testTime = 0;
                            nConnect.is_TestMode = false;
                        }
                        else if (nConnect.is_TestMode == false && testTime == 3)
                        {
                            testTime = 0;
                            nConnect.is_TestMode = true;
                        }
                        if (!IsInvoking("testTimeControl"))
                            Invoke("testTimeControl", (2));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the left arrow at tank 1 and the right arrow at tank 8, matching the carousel bounds.
    /// </summary>
    public virtual void ShowleftRightButton()
    {
        if (instantiatePlayer.tankNum < 2)
            left.active = false;
        else
            left.active = true;

        if (instantiatePlayer.tankNum > 7)
            right.active = false;
        else
            right.active = true;
    }

    /// <summary>
    /// Hides the page arrows at the first and last page. The bounds are the same 1 and 3 used by
    /// the page handlers.
    /// </summary>
    public virtual void JiuGongGeShowleftRightButton()
    {
        if (pageNum <= 1)
            jiuGongGeLeftButton.active = false;
        else
            jiuGongGeLeftButton.active = true;

        if (pageNum >= 3)
            jiuGongGeRightButton.active = false;
        else
            jiuGongGeRightButton.active = true;
    }

    /// <summary>
    /// Applies the unlocked border to every stage button whose number is at most one past the
    /// passed count. Buttons that are not unlocked keep their existing border.
    /// </summary>
    public virtual void StageLevelButton()
    {
        foreach (exSpriteBorder eachBorder in stageLevelButtonBorder)
        {
            if (Player_Information.GetPassSceneLevel() + 1 >= int.Parse(eachBorder.transform.parent.GetComponentInChildren<exSpriteFont>().text))
                eachBorder.SetBorder(stageLevelButtonUnLock, stageLevelButtonExAtlas, 115);
        }
    }

    /// <summary>
    /// Same as StageLevelButton, but checked against the New York passed count.
    /// </summary>
    public virtual void StageRealLevelButton()
    {
        foreach (exSpriteBorder eachBorder in stageLevelButtonBorder)
        {
            if (Player_Information.GetRealPassSceneLevel() + 1 >= int.Parse(eachBorder.transform.parent.GetComponentInChildren<exSpriteFont>().text))
                eachBorder.SetBorder(stageLevelButtonUnLock, stageLevelButtonExAtlas, 115);
        }
    }


    /// <summary>
    /// Picks which overlay to show for the selected tank. At tank 8 everything is hidden. An owned
    /// tank shows the connect group. Unowned tank 2 shows the level-30 text and restore. Any other
    /// unowned tank shows the unlock text and restore.
    /// </summary>
    public virtual void CheckOwnTank()
    {
        if (instantiatePlayer.tankNum == 8)
        {
            foreach (Transform transform in unlockFontChild)
                transform.gameObject.active = false;
            foreach (Transform transform in lv30FontChild)
                transform.gameObject.active = false;
            foreach (Transform transform in restoreChild)
                transform.gameObject.active = false;
            foreach (Transform transform in connectObjChild)
                transform.gameObject.active = false;
        }
        else
            if (Player_Information.CheckOwnTank(instantiatePlayer.tankNum))
            {
                // Owned tanks can go into a match, so the connect group is shown and every
                // purchase prompt is hidden.
                foreach (Transform transform in connectObjChild)
                    transform.gameObject.active = true;

                foreach (Transform transform in unlockFontChild)
                    transform.gameObject.active = false;
                foreach (Transform transform in lv30FontChild)
                    transform.gameObject.active = false;

                foreach (Transform transform in restoreChild)
                    transform.gameObject.active = false;
            }
            else
            {
                foreach (Transform transform in connectObjChild)
                    transform.gameObject.active = false;

                // Tank 2 is tied to the level-30 prompt rather than the unlock-all prompt.
                if (instantiatePlayer.tankNum == 2)
                {
                    foreach (Transform transform in unlockFontChild)
                        transform.gameObject.active = false;
                    foreach (Transform transform in restoreChild)
                        transform.gameObject.active = true;
                    foreach (Transform transform in lv30FontChild)
                        transform.gameObject.active = true;
                }
                else
                {
                    foreach (Transform transform in unlockFontChild)
                        transform.gameObject.active = true;
                    foreach (Transform transform in restoreChild)
                        transform.gameObject.active = true;
                    foreach (Transform transform in lv30FontChild)
                        transform.gameObject.active = false;
                }
            }
    }

    /// <summary>
    /// Checks a name and colours the message label red or white. Only the regex-match branch sets
    /// matchSucceed, so the caller can tell a valid name from a cleaned-up one.
    /// </summary>
    public virtual string Registration(string str)
    {
        matchSucceed = false;
        // An empty name comes back empty and is shown in red.
        if (str.Length == 0)
        {
            messageFont.topColor = Color.red;
            messageFont.botColor = Color.red;
            return string.Empty;
        }
        else
            if (str.Length > 12)
            {
                // A name longer than 12 characters is cut to its first 12, but it is still flagged
                // as a failure. For example, "abcdefghijklmno" becomes "abcdefghijkl", and it only
                // passes on a later confirm.
                messageFont.topColor = Color.red;
                messageFont.botColor = Color.red;
                return str.Remove(12);
            }
            else
                if (rgx.IsMatch(str))
                {
                    // A valid name comes back unchanged, with the message shown in white.
                    matchSucceed = true;
                    messageFont.topColor = Color.white;
                    messageFont.botColor = Color.white;
                    return str;
                }
                else
                {
                    // A name with any character outside the allowed set is cleared completely
                    // rather than filtered.
                    str = string.Empty;
                    messageFont.topColor = Color.red;
                    messageFont.botColor = Color.red;
                    return str;
                }
    }

    /// <summary>
    /// Hides every object in the buttons array, for example while matchmaking or a dialog is open.
    /// </summary>
    public virtual void HideButton()
    {
        foreach (GameObject gameObj in buttons)
            gameObj.active = false;
    }

    /// <summary>
    /// After the buttons come back, the tank arrows are re-hidden at the carousel ends, so a hidden
    /// arrow does not reappear.
    /// </summary>
    public virtual void ShowButton()
    {
        foreach (GameObject gameObj in buttons)
            gameObj.active = true;
        ShowleftRightButton();
    }

    /// <summary>
    /// Invoked one second after a page change to allow stage taps again.
    /// </summary>
    public virtual void CanStageLevel()
    {
        is_ClickLeftRightButton = false;
    }

    /// <summary>
    /// Invoked two seconds after the first ShowRoom tap of a series, which ends the three-tap
    /// window.
    /// </summary>
    public virtual void testTimeControl()
    {
        testTime = 0;
    }


}
