/*
 * Drives the game's scene flow and the start of each match. Start loads the main menu after one
 * second, and OnLevelWasLoaded routes each level index to a setup method that also toggles the
 * audio listener. In networked matches each peer reports loading Modern, and the server counts
 * these reports. Once all players are in, Update waits one second, plays the start sound and hands
 * out IDs, then starts the game everywhere three seconds later. Local play uses its own
 * three-second wait, driven by localPlayWaitSwitch.
 */
using UnityEngine;

[System.Serializable]
public class SceneControl : MonoBehaviour
{
	public BatterScore batterScore;
	public InstantiatePlayer instantiatePlayer;
	public NConnect nConnect;
	public AudioSource startBattleSound;
	public AudioSource menuBGM;

	public string playerName = string.Empty;
	/// <summary>
	/// Number of peers that have loaded Modern; the server compares it with the player count from
	/// Network_Information.
	/// </summary>
	public int modernWasLoadedNumber;
	public bool is_FristPlay;
	public bool playerIsReady;
	public bool is_waitTimeAllotID;
	public bool is_waitTimeStart;
	public bool localPlayWaitSwitch;
	public bool localPlaySoundSwith;
	/// <summary>
	/// True until the NAT and master server settings are applied for the first time in MainMenu.
	/// </summary>
	private bool is_firstNatTest = true;
	public float waitTime;
	public float waitTime_Local;
	public AudioListener audioListener;
	public bool is_initiativeExitModern;

	// Use this for initialization
	public virtual void Start ()
	{
		modernWasLoadedNumber = 0;
		Player_Information.GetAll();

		Invoke("Logo", 1);
	}
	public virtual void OnLevelWasLoaded (int level)
	{
		if(level == 1) // Main
		{
			audioListener.enabled = false;
			MainMenu();
		}
		if(level == 2) // Loading
			Loading();
		if(level == 3) // Modern
		{
			audioListener.enabled = true;
			Modern();
		}
		if(level == 4) // EndMenu
		{
			audioListener.enabled = false;
			EndMenu();
		}
		if(level == 5) // Modern Local
		{
			audioListener.enabled = false;
			ModernLocal();
		}
		if(level == 7) // EndMenu Local
		{
			audioListener.enabled = false;
			EndMenuLocal();
		}
		if(level == 8) // RealTank_Modern 
		{
			audioListener.enabled = false;
			RealTank_Modern();
		}
	}

	// Update is called once per frame
	public virtual void Update () 
	{
		if(Network.isServer)
		{
			// playerIsReady keeps this block from running more than once per match; MainMenu
			// resets it.
			if(!playerIsReady && modernWasLoadedNumber == Network_Information.GetPlayerNumber())
			{
				playerIsReady = true;
				modernWasLoadedNumber = 0;
				is_waitTimeAllotID = true;
				// waitTime is reused as the start of each timed stage, and real time is used
				// because Modern sets timeScale to 0.
				waitTime = Time.realtimeSinceStartup;
				
				Invoke("MasterServerRegisterHost", 3);
			}
			if(is_waitTimeAllotID
			   && Time.realtimeSinceStartup - waitTime > 1)
			{
				is_waitTimeAllotID = false;
				is_waitTimeStart = true;
				waitTime = Time.realtimeSinceStartup;

				networkView.RPC ("StartGameSound", RPCMode.All);
				AllotPlayerID();
			}
			if(is_waitTimeStart
			   && Time.realtimeSinceStartup - waitTime > 3)
			{
				is_waitTimeStart = false;
				networkView.RPC ("StartGame", RPCMode.All);
			}
		}

		// localPlaySoundSwith makes the sound and listener switch happen once, on the first frame
		// of the local wait.
		if(localPlayWaitSwitch)
		{
			if(localPlaySoundSwith)
			{
				audioListener.enabled = true;
				localPlaySoundSwith = false;
				startBattleSound.Play();
				menuBGM.Stop();
			}	
			// For example, if ModernLocal ran at real time 10.0, the game starts on the first
			// frame after 13.0.
			if(Time.realtimeSinceStartup - waitTime_Local > 3)
			{
				localPlayWaitSwitch = false;
				StartGame_Local();
			}
		}
	}

	public virtual void OnApplicationPause (bool pauseStatus)
	{
		// Pausing in Modern while timeScale is 0, or on either end menu, quits the application.
		if(Application.loadedLevelName == "Modern" && Time.timeScale == 0)
		{
			Application.Quit();
		}
		if(Application.loadedLevelName == "EndMenu" || Application.loadedLevelName == "EndMenu Local")
		{
			Application.Quit();
		}
	}
	
	public virtual void Logo()
	{
		Application.LoadLevel("MainMenu");
	}
	public virtual void Loading()
	{
		Application.LoadLevel("Modern");
	}
	public virtual void MainMenu()
	{
		bool thisbool = true;
		Time.timeScale = 1;
		// Drops any previous connection, allowing 200 ms for the disconnect notification to go
		// out.
		Network.Disconnect (200);

		// The network endpoints are set and the repeated NAT test is scheduled on the first visit,
		// or later once a previous test has finished, unless a retest is pending.
		if(nConnect.is_finishNatCapableTest == thisbool || is_firstNatTest == thisbool)
		if(!nConnect.is_TestNatCapableAgain)
		{
			is_firstNatTest = false;
			Network.natFacilitatorIP = "master.tank-lobby.example"; //IP位址
			Network.natFacilitatorPort = 50005; //Port
			MasterServer.ipAddress = "master.tank-lobby.example"; //IP位址
			MasterServer.port = 23466; //Port
			Network.connectionTesterIP = "master.tank-lobby.example"; //IP位址
			Network.connectionTesterPort = 10737; //Port
			nConnect.InvokeRepeating("NatCapable", 1, 2);
		}

		// Resets the connection mode flags and per-match state, so the next match starts from zero
		// counts and default modes.
		nConnect.is_finishNatCapableTest = false;
		nConnect.is_hostListReceived = false;
		nConnect.is_VSPC = false;
		nConnect.is_PlayWithFriend = false;
		nConnect.is_VSPC_RealModern = false;
		playerIsReady = false;
		modernWasLoadedNumber = 0;
		batterScore.CleanData();
		instantiatePlayer.tankNum = 1;
		instantiatePlayer.is_RealModern = false;
		
		if(Player_Information.GetMenuBGM() == 0)
			menuBGM.Stop ();
		else
			menuBGM.Play ();
	}
	public virtual void Modern()
	{
		Debug.Log ("Modern");
		
		// The local count and the server RPC together feed the server's ready check in Update.
		modernWasLoadedNumber ++;
		networkView.RPC ("ModernWasLoaded", RPCMode.Server);

		batterScore.enabled = true;
		// Freezes the game until StartGame or StartGame_Local sets timeScale back to 1.
		Time.timeScale = 0;
	}
	public virtual void EndMenu()
	{
		if(is_initiativeExitModern)
		{
			Network.Disconnect(200);
			is_initiativeExitModern = false;
		}

		Player_Information.SetOldExperience();
		Player_Information.SetOldLevel();
		// Saves the score of the slot that matches this peer's ID, from 0 to 3, as both score and
		// experience; any other ID saves nothing.
		switch(instantiatePlayer.ID)
		{
		case 0:
			{
				Player_Information.SetScore(batterScore.player01_score);
				Player_Information.SetExperience(batterScore.player01_score);
			}break;
		case 1:
			{
				Player_Information.SetScore(batterScore.player02_score);
				Player_Information.SetExperience(batterScore.player02_score);
			}break;
		case 2:
			{
				Player_Information.SetScore(batterScore.player03_score);
				Player_Information.SetExperience(batterScore.player03_score);
			}break;
		case 3:
			{
				Player_Information.SetScore(batterScore.player04_score);
				Player_Information.SetExperience(batterScore.player04_score);
			}break;
		}
	}
	public virtual void ModernLocal()
	{
		Debug.Log ("ModernLocal");
		
		batterScore.enabled = true;
		Time.timeScale = 0;

		localPlayWaitSwitch = true;
		localPlaySoundSwith = true;
		waitTime_Local = Time.realtimeSinceStartup;
	}
	public virtual void EndMenuLocal()
	{
		Player_Information.SetOldExperience();
		Player_Information.SetOldLevel();
	}
	public virtual void RealTank_Modern()
	{
		batterScore.enabled = true;
		instantiatePlayer.is_RealModern = true;
		instantiatePlayer.@bool = true;
		menuBGM.Stop();
	}
	
	[RPC]
	public virtual void ModernWasLoaded()
	{
		Debug.Log ("ModernWasLoaded");
		
		modernWasLoadedNumber ++;
	}
	
	[RPC]
	public virtual void StartGame()
	{
		audioListener.enabled = false;
		Time.timeScale = 1;
		instantiatePlayer.@bool = true;
		Destroy(StaticSceneObj.GetWaitUI ());
	}
	[RPC]
	public virtual void StartGameSound()
	{
		startBattleSound.Play();
		menuBGM.Stop();
	}
	public virtual void AllotPlayerID()
	{
		// The server always takes ID 0; each client gets its index in Network.connections plus
		// one, so the second connection gets 2.
		instantiatePlayer.ID = 0;
		batterScore.is_connect = true;
		for(int i = 0; i < Network.connections.Length; i ++)
			networkView.RPC ("SetPlayerID", Network.connections[i], i + 1);
	}
	[RPC]
	public virtual void SetPlayerID (int id)
	{	
		instantiatePlayer.ID = id;
		batterScore.is_connect = true;
	}
	
	public virtual void StartGame_Local()
	{
		audioListener.enabled = false;
		Time.timeScale = 1;
		instantiatePlayer.@bool = true;
		Destroy(StaticSceneObj.GetWaitUI ());
	}
	
	public virtual void MasterServerRegisterHost()
	{
		// Play modes other than these two are not registered with the master server.
		if(Network_Information.GetPlayMode() == "TankOfMini 1vs1")
		{
			MasterServer.RegisterHost("TankOfMini 1vs1", "room", "Filter");
		}
		else if(Network_Information.GetPlayMode() == "TankOfMini 2vs2")
		{
			MasterServer.RegisterHost("TankOfMini 2vs2", "room", "Filter");
		}
	}
}
