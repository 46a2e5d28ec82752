/*
 * Drives online matchmaking on the legacy Unity master server. A match request through
 * FetchHostList(mode) starts a version check. The parameterless FetchHostList then re-invokes
 * itself every second until three things are true: the version is confirmed, NatCapable has stored
 * this peer's NAT category in hostDataComment, and OnMasterServerEvent has flagged the requested
 * host list. CheckHostData then uses that category and the friend flags to choose between joining
 * a listed host and registering one through StartHost. Timed retries, timeouts and the network
 * callbacks then move the game to the next scene.
 */
using UnityEngine;

[System.Serializable]
public class NConnect : MonoBehaviour
{
	//Level Script
	public InstantiatePlayer instantiatePlayer;
	
	public BatterScore batterScore;
	
	public SceneControl sceneControl;
	
	public TestAddTypeNum testAddTypeNum;
	
	public MainMenuTouch mainMenuTouch;
	
	
			
	///*************************
	//*	Local Variable
	//*************************
	
	//Things for Playing Mode
	private string playMode;	//1v1, 2vs2
	
			
	//Counter
	public int tryingToConnectNumber = 0;	//If Try to connect too many times
		
			
	//Host List We Could Connect
	private HostData[] hostDataList;
	
	
	/// <summary>
	/// When set, OnServerInitialized and OnConnectedToServer load the "Modern Local" scene instead
	/// of the Loading scene.
	/// </summary>
	public bool is_VSPC = false;
	
	/// <summary>
	/// Checked only by OnServerInitialized, after is_VSPC, to load "RealTank_Modern".
	/// </summary>
	public bool is_VSPC_RealModern = false;
	
	
	//For Check
	public bool is_finishNatCapableTest = false;
		
	/// <summary>
	/// Set by OnMasterServerEvent when the requested list arrives and cleared by
	/// RequestMasterServerHostList after polling, so each answer is consumed once.
	/// </summary>
	public bool is_hostListReceived = false;
	
	/// <summary>
	/// Once set, FetchHostList and CheckHostData do nothing, which ends the polling loops; it is
	/// set on a version mismatch or a version-check timeout.
	/// </summary>
	public bool is_MatchCancel = false;
	
	/// <summary>
	/// NAT category written by NatCapable: "Only as Client", "NAT Port", "NAT fully" or "Error";
	/// CheckHostData dispatches on it and StartHost publishes it as the host comment.
	/// </summary>
	public string hostDataComment;
	
	/// <summary>
	/// Count of Undetermined results in NatCapable; reaching 15 restarts the test.
	/// </summary>
	private int UndeterminedTime = 0;
	/// <summary>
	/// Set by MatchingTimeOut; the next empty host list then skips its rescheduled fetch and clears
	/// the flag, which ends the retry loop.
	/// </summary>
	private bool is_MatchingTimeOut = false;
	
	
	public bool same_GameVersion = false;
	
	/// <summary>
	/// Set by RepeatCheckGameVersion once the comparison is done; same_GameVersion only holds a
	/// result after this is true.
	/// </summary>
	public bool is_CheckGameVersionFinish = false;
		
		
	//For Site To Site
	//Play With Friend
	public bool is_PlayWithFriend = false;
	/// <summary>
	/// A friend host registers with its name appended to the comment, while a friend who is not the
	/// host searches for friendName instead of joining any room.
	/// </summary>
	public bool is_PlayWithFriendHost = false;
	/// <summary>
	/// Compared with the part of each host comment after the comma.
	/// </summary>
	public string friendName;
	
		

	
	
	//For Test Nat Capable
	public bool is_TestNatCapableAgain = false;
	
	/// <summary>
	/// Guards MasterServer.RequestHostList so the polling loop sends one request per cycle;
	/// RequestMasterServerHostList re-arms it.
	/// </summary>
	public bool oneTime = true;
	
	
	
	
	
	//For Test Mode
	public bool is_TestMode = false;
	
	/// <summary>
	/// Test-mode lists, filled five seconds after each request made in OnGUI.
	/// </summary>
	private HostData[] hostDataList_1v1;
	private HostData[] hostDataList_2v2;
	
	/// <summary>
	/// Chooses which list OnGUI requests next: true for 1vs1, false for 2vs2; the test poll methods
	/// flip it.
	/// </summary>
	private bool getHostDataState = true;
	
	/// <summary>
	/// True while no test request is outstanding; cleared when OnGUI sends one and set again by the
	/// poll method.
	/// </summary>
	private bool getHostDataBool = true;
	
	

	
	
	
	//Check is New Version or not
	//Check as TestNatCapable
	public void CheckGameVersion()
	{
		// Starts the update coroutine, then polls for its answer once a second, beginning after
		// one second.
		StartCoroutine(testAddTypeNum.CheckUpdate());
		InvokeRepeating("RepeatCheckGameVersion",1,1);
	}
	
	public void RepeatCheckGameVersion()
	{
		// Version polling only runs in the main menu; in any other scene it stops at once.
		if(Application.loadedLevelName == "MainMenu")
		{
			//Check Version
			string newVersion = testAddTypeNum.GetNewVersion();
			// A null answer means the update check has not finished, so the next tick tries again.
			if(newVersion != null)
			{
				// Any difference, newer or older, counts as a mismatch.
				if(int.Parse(newVersion) != Game_Information.gameVersion)
				{
					same_GameVersion = false;
					is_CheckGameVersionFinish = true;
					CancelInvoke("RepeatCheckGameVersion");
				}
				else
				{
					same_GameVersion = true;
					is_CheckGameVersionFinish = true;
					CancelInvoke("RepeatCheckGameVersion");
				}
			}//End of If == null
		}else
		{
			CancelInvoke("RepeatCheckGameVersion");
		}
	}
	
	/// <summary>
	/// Repeated by InvokeRepeating from TestNatCapableAgain; each call reads the current
	/// Network.TestConnection result and, once it is conclusive, stores the category and stops the
	/// repetition. A status not listed below leaves the repetition running.
	/// </summary>
	public void NatCapable()
	{
		ConnectionTesterStatus connectionStatus;
		connectionStatus = Network.TestConnection();
		if(connectionStatus == ConnectionTesterStatus.Undetermined)
		{
			UndeterminedTime += 1;
			// With the two-second repeat starting one second in, the fifteenth Undetermined result
			// arrives at about 29 seconds; the test is then treated as failed and restarted.
			if(UndeterminedTime >= 15)
			{
				//Show Reconnect Button
				Debug.Log("Undetermined TimeOut");
				
				hostDataComment = "Error";
				CancelInvoke("NatCapable");
				UndeterminedTime = 0;
				
				// In the main menu the restart leaves is_finishNatCapableTest false, so the fetch
				// loop keeps waiting.
				TestNatCapableAgain();
			}
		}else if(connectionStatus == ConnectionTesterStatus.Error)
		{
			//Show Reconnect Button
			hostDataComment = "Error";
			CancelInvoke("NatCapable");
			UndeterminedTime = 0;
			
			TestNatCapableAgain();
		}else if(connectionStatus == ConnectionTesterStatus.PublicIPPortBlocked)
		{
			//Port IS BLOCKED
			//Only As Client
												
			is_finishNatCapableTest = true;
			// A blocked public port cannot accept connections, so this peer is rated as join-only.
			hostDataComment = "Only as Client";
			CancelInvoke("NatCapable");
			UndeterminedTime = 0;
			is_TestNatCapableAgain = false;
		}else if(connectionStatus == ConnectionTesterStatus.LimitedNATPunchthroughSymmetric)
		{
			//Symmetric NAT
			//Only As Client
			
			is_finishNatCapableTest = true;
			hostDataComment = "Only as Client";
			CancelInvoke("NatCapable");
			UndeterminedTime = 0;
			is_TestNatCapableAgain = false;
		}else if(connectionStatus == ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted)
		{
			//Port IS RESTRICTED
			is_finishNatCapableTest = true;
			// A port-restricted NAT is rated able both to join and to host.
			hostDataComment = "NAT Port";
			CancelInvoke("NatCapable");
			UndeterminedTime = 0;
			is_TestNatCapableAgain = false;
		}else if(connectionStatus == ConnectionTesterStatus.PublicIPIsConnectable || connectionStatus == ConnectionTesterStatus.PublicIPNoServerStarted)
		{
			//IP is UNLIMITED
			
			is_finishNatCapableTest = true;
			// Directly connectable, with or without a running server, so rated fully capable.
			hostDataComment = "NAT fully";
			CancelInvoke("NatCapable");
			UndeterminedTime = 0;
			is_TestNatCapableAgain = false;
		}else if(connectionStatus == ConnectionTesterStatus.NATpunchthroughFullCone)
		{
			is_finishNatCapableTest = true;
			hostDataComment = "NAT fully";
			CancelInvoke("NatCapable");
			UndeterminedTime = 0;
			is_TestNatCapableAgain = false;
		}else if(connectionStatus == ConnectionTesterStatus.NATpunchthroughAddressRestrictedCone)
		{
			is_finishNatCapableTest = true;
			hostDataComment = "NAT fully";
			CancelInvoke("NatCapable");
			UndeterminedTime = 0;
			is_TestNatCapableAgain = false;
		}
	}
	
	
	/// <summary>
	/// Polling step, re-invoked every second until the version check is done, the versions match
	/// and the NAT test has finished. A cancelled match stops the loop and drops the pending
	/// version timeout.
	/// </summary>
	public void FetchHostList()
	{
		if(is_MatchCancel == false)
		{
			//Check If Check Game Version Finish or Not
			if(is_CheckGameVersionFinish == true)
			{
			// A finished version check no longer needs its 15-second timeout.
			CancelInvoke("CheckGameVersionTimeOut");
			//Check If Game Version Same or Not
			if(same_GameVersion == true)
			{
				//Check If Test Nat Capable is Finish
				if(is_finishNatCapableTest == true)
				{
					//Request Host List
					if(oneTime == true)
					{
						oneTime = false;
						// Clearing first keeps an earlier poll result from being read as the
						// answer to this request.
						MasterServer.ClearHostList();
						MasterServer.RequestHostList(playMode);
					}
					
					//Check If Host List Received - It means the masterServerEvent complete
					if(is_hostListReceived == true)
					{
						RequestMasterServerHostList();
					}else
					{
						Invoke("FetchHostList",1);
					}
				}else
				{
					//Nat Test Not Finish
					//Wait For One Second
					Invoke("FetchHostList",1);
				}
			}else
			{
				//Not Same Game Version
				is_MatchCancel = true;
				// A version mismatch ends matching, shows the warning wall, hides the buttons and
				// takes down the loading wall.
				FindMainMenuTouch();
				for(int i=0; i<mainMenuTouch.warningWallGroup.Length; i++)
				{
					mainMenuTouch.warningWallGroup[i].active = true;
				}
				
				mainMenuTouch.HideButton();
				
				LoadingWallActive();
			}
			}else
			{
				//Wait For One Second
				Invoke("FetchHostList",1);
				// Only one timeout is armed, however many one-second polls pass; after 15 seconds
				// without a version result, CheckGameVersionTimeOut cancels the match.
				if(IsInvoking("CheckGameVersionTimeOut") == false)
				{
					Debug.Log("CheckGameVersionTimeOut");
					Invoke("CheckGameVersionTimeOut",15);
				}
			}
		}else
		{
			CancelInvoke("CheckGameVersionTimeOut");
		}
	}
	/// <summary>
	/// Entry point for random matching; the mode string is also the master-server game type. It
	/// resets the per-request flags and schedules CheckGameVersion with zero delay if none is
	/// pending. Because is_CheckGameVersionFinish was just cleared, the call takes the waiting
	/// branch, and the parameterless overload continues one second later.
	/// </summary>
	public void FetchHostList(string pMode)
	{
		//Default Value
		oneTime = true;
		is_hostListReceived = false;
		is_CheckGameVersionFinish = false;
		if(IsInvoking("CheckGameVersion") == false)
		{
			Invoke("CheckGameVersion",0);
		}
		
		FindMainMenuTouch();
		
		playMode = pMode;
		
		
		
		
		if(is_CheckGameVersionFinish == true)
		{
			CancelInvoke("CheckGameVersionTimeOut");
			
			//Check If Game Version Same or Not
			if(same_GameVersion == true)
			{
				//Check If Test Nat Capable is Finish
				if(is_finishNatCapableTest == true)
				{
					//Request Host List
					if(oneTime == true)
					{
						oneTime = false;
						MasterServer.ClearHostList();
						MasterServer.RequestHostList(playMode);
					}
					
					//Check If Host List Received - It means the masterServerEvent complete
					if(is_hostListReceived == true)
					{
						RequestMasterServerHostList();
					}else
					{
						Invoke("FetchHostList",1);
					}
				}else
				{				
					//Nat Test Not Finish
					//Wait For One Second
					Invoke("FetchHostList",1);
				}
			}else
			{
				//Not Same Game Version
				is_MatchCancel = true;
				FindMainMenuTouch();
				for(int i=0; i<mainMenuTouch.warningWallGroup.Length; i++)
				{
					mainMenuTouch.warningWallGroup[i].active = true;
				}
				
				mainMenuTouch.HideButton();
				
				LoadingWallActive();
			}
		}else
		{
			//Wait For One Second
			Invoke("FetchHostList",1);
			if(IsInvoking("CheckGameVersionTimeOut") == false)
			{
				Invoke("CheckGameVersionTimeOut",15);
			}
		}
		
		
		
		
	}
	
	/// <summary>
	/// Same start as the mode-only overload, but it also records the name that the friend variants
	/// of CheckHostData search for.
	/// </summary>
	public void FetchHostList(string pMode, string fName)
	{
		//Default Value
		oneTime = true;
		is_hostListReceived = false;
		is_CheckGameVersionFinish = false;
		if(IsInvoking("CheckGameVersion") == false)
		{
			Invoke("CheckGameVersion",0);
		}
		
		FindMainMenuTouch();
		
		playMode = pMode;
		
		friendName = fName;
		
		
		if(is_CheckGameVersionFinish == true)
		{
			CancelInvoke("CheckGameVersionTimeOut");
			
			//Check If Game Version Same or Not
			if(same_GameVersion == true)
			{
				//Check If Test Nat Capable is Finish
				if(is_finishNatCapableTest == true)
				{
					//Request Host List
					if(oneTime == true)
					{
						oneTime = false;
						MasterServer.ClearHostList();
						MasterServer.RequestHostList(playMode);
					}
					
					//Check If Host List Received - It means the masterServerEvent complete
					if(is_hostListReceived == true)
					{
						RequestMasterServerHostList();
					}else
					{
						Invoke("FetchHostList",1);
					}
				}else
				{				
					//Nat Test Not Finish
					//Wait For One Second
					Invoke("FetchHostList",1);
				}
			}else
			{
				//Not Same Game Version
				is_MatchCancel = true;
				FindMainMenuTouch();
				for(int i=0; i<mainMenuTouch.warningWallGroup.Length; i++)
				{
					mainMenuTouch.warningWallGroup[i].active = true;
				}
				
				mainMenuTouch.HideButton();
				
				LoadingWallActive();
			}
		}else
		{
			//Wait For One Second
			Invoke("FetchHostList",1);
			if(IsInvoking("CheckGameVersionTimeOut") == false)
			{
				Invoke("CheckGameVersionTimeOut",15);
			}
		}
		
	}
	
	
	/// <summary>
	/// Reads the list delivered for the last request, then re-arms oneTime and clears
	/// is_hostListReceived so a later fetch sends a fresh request instead of reusing this one.
	/// </summary>
	public void RequestMasterServerHostList()
	{
		//Get Host List from MasterServerEvent
		hostDataList = MasterServer.PollHostList();
		oneTime = true;
		is_hostListReceived = false;
		CheckHostData();
	}
	
	
	
	
	/// <summary>
	/// Picks the join or host strategy from the NAT category. A friend who is not the host uses the
	/// friend variants, which only join hosts whose comment names friendName. Any other category,
	/// such as "Error", schedules nothing here.
	/// </summary>
	public void CheckHostData()
	{
		if(is_MatchCancel == false)
		{
			string comment = hostDataComment;
			if(comment == "Only as Client")
			{
				if(is_PlayWithFriend == true && is_PlayWithFriendHost == false)
				{
					CheckHostData_CanNotStartServer_PlayWithFriend();
				}else
				{
					CheckHostData_CanNotStartServer();
				}
			}
			else if(comment == "NAT Port")
			{
				if(is_PlayWithFriend == true && is_PlayWithFriendHost == false)
				{
					CheckHostData_CanStartServer_PlayWithFriend();
				}else
				{
					CheckHostData_CanStartServer();
				}
			}
			else if(comment == "NAT fully")
			{
				if(is_PlayWithFriend == true && is_PlayWithFriendHost == false)
				{
					CheckHostData_CanStartServer_PlayWithFriend();
				}else
				{
					CheckHostData_CanStartServer();
				}
			}
		}
	}
	
	/// <summary>
	/// Friend search for a peer rated join-only: only a named host rated "NAT fully" is joined, and
	/// its player count is not checked.
	/// </summary>
	public void CheckHostData_CanNotStartServer_PlayWithFriend()
	{
		// An empty list schedules another fetch in two seconds unless MatchingTimeOut has fired;
		// either way the timeout flag is cleared.
		if(hostDataList.Length == 0)
		{
			if(is_MatchingTimeOut == false)
			{
				Invoke("FetchHostList",2);
			}
			is_MatchingTimeOut = false;
		}else
		{
			for(int i=0; i<hostDataList.Length; i++)
			{
				string[] hostInfo = hostDataList[i].comment.Split(',');
				// Comments without a comma belong to random-match hosts and are skipped; a friend
				// host's comment such as "NAT fully,tanker" splits into the category and the
				// lowercased host name.
				if(hostInfo.Length > 1)
				{
					if(hostInfo[1] == friendName)
					{
						if(hostInfo[0] == "NAT fully")
						{
							// NAT punch-through is used only when this machine lacks a public
							// address.
							Network.useNat = !Network.HavePublicAddress();
							Network.Connect(hostDataList[i].guid,"");
							
							// Unless OnConnectedToServer, OnServerInitialized or OnFailedToConnect
							// cancels it within eight seconds, TryToConnectTime re-runs
							// CheckHostData on the same list.
							Invoke("TryToConnectTime",8);
							return;
						}
					}
				}
			}
			// No matching friend host yet, so the master server is asked again in two seconds.
			Invoke("FetchHostList",2);
		}
	}
	
	/// <summary>
	/// Friend search for a peer that can host: accepts a named host rated "NAT Port" or "NAT fully"
	/// that still has a free slot.
	/// </summary>
	public void CheckHostData_CanStartServer_PlayWithFriend()
	{
		if(hostDataList.Length == 0)
		{
			if(is_MatchingTimeOut == false)
			{
				Invoke("FetchHostList",2);
			}
			is_MatchingTimeOut = false;
		}else
		{
			for(int i=0; i<hostDataList.Length; i++)
			{
				//Check if Friend info is correct
				string[] hostInfo = hostDataList[i].comment.Split(',');
				if(hostInfo.Length > 1)
				{
					if(hostInfo[1] == friendName)
					{
						///Check NatCapable
						///NAT Port or NAT fully
						if(hostInfo[0] == "NAT Port" || hostInfo[0] == "NAT fully")
						{
							//If Host is not full
							if(hostDataList[i].connectedPlayers < hostDataList[i].playerLimit)
							{
								Network.useNat = !Network.HavePublicAddress();
								Network.Connect(hostDataList[i].guid,"");
								
								Invoke("TryToConnectTime",8);
								return;
							}
						}
					}
				}
			}
			Invoke("FetchHostList",2);
		}
	}
	
	/// <summary>
	/// Random join for a peer rated join-only: it joins the first "NAT fully" host with a free slot
	/// and otherwise keeps polling every two seconds.
	/// </summary>
	public void CheckHostData_CanNotStartServer()
	{
		Debug.Log("CheckHostData_CanNotStartServer");
		if(hostDataList.Length == 0)
		{
			if(is_MatchingTimeOut == false)
			{
				Invoke("FetchHostList",2);
			}
			is_MatchingTimeOut = false;
		}else
		{
			for(int i=0; i<hostDataList.Length; i++)
			{
				//Check NatCapable
				
				if(hostDataList[i].comment == "NAT fully")
				{
					//Check Number
					if(hostDataList[i].connectedPlayers < hostDataList[i].playerLimit)
					{
						// Marking the local entry means a retry over the same array, after a
						// failed or timed-out connect, skips this host and tries the next one.
						hostDataList[i].comment = "Filter";
						Network.useNat = !Network.HavePublicAddress();
						Network.Connect(hostDataList[i].guid,"");
						Invoke("TryToConnectTime",8);
						return;
					}
				}
			}
			Invoke("FetchHostList",2);
		}
	}
	
	/// <summary>
	/// Random match for a peer that can host: it joins the first listed "NAT Port" or "NAT fully"
	/// host with room and otherwise hosts. In friend mode this is only reached by the friend host,
	/// which always starts its own server.
	/// </summary>
	public void CheckHostData_CanStartServer()
	{
		Debug.Log("CheckHostData_CanStartServer");
		
		if(is_PlayWithFriend == true)
		{
			StartHost();
		}else
		{
			if(hostDataList.Length == 0)
			{
				//Start Host
				StartHost();
			}else
			{
				for(int i=0; i<hostDataList.Length; i++)
				{
					//Check NatCapable
					if(hostDataList[i].comment == "NAT Port" || hostDataList[i].comment == "NAT fully")
					{
						//Check Number
						if(hostDataList[i].connectedPlayers < hostDataList[i].playerLimit)
						{
							hostDataList[i].comment = "Filter";
							Network.useNat = !Network.HavePublicAddress();
							Network.Connect(hostDataList[i].guid,"");
							Invoke("TryToConnectTime",8);
							return;
						}
					}
				}
				StartHost();
			}
		}
	}
	
	/// <summary>
	/// Opens a server on a random port and registers it with the play mode as its game type. The
	/// connection count excludes the host: 1 for 1vs1 and 3 for 2vs2. Integer Random.Range excludes
	/// its upper bound, so the port falls between 2500 and 40000. An unrecognised playMode starts
	/// nothing.
	/// </summary>
	public void StartHost()
	{
		bool useNat = !Network.HavePublicAddress();
		if(is_PlayWithFriend == false)
		{
			Debug.Log("Not Play with friend Host");
			if(playMode == "TankOfMini 1vs1")
			{
				Debug.Log("1v1");
				Network.InitializeServer(1,(Random.Range(2500,40001)),useNat);
				MasterServer.RegisterHost("TankOfMini 1vs1","room",hostDataComment);
			}else if(playMode == "TankOfMini 2vs2")
			{
				Debug.Log("2v2");
				Network.InitializeServer(3,(Random.Range(2500,40001)),useNat);
				MasterServer.RegisterHost("TankOfMini 2vs2","room",hostDataComment);
			}
		}else if(is_PlayWithFriend == true)
		{
			Debug.Log("Play with friend Host");
			if(playMode == "TankOfMini 1vs1")
			{
				Debug.Log("1v1");
				Network.InitializeServer(1,(Random.Range(2500,40001)),useNat);
				// The appended lowercased name lets the friend variants of CheckHostData find this
				// host.
				MasterServer.RegisterHost("TankOfMini 1vs1","room",hostDataComment + "," + Player_Information.GetPlayerName().ToLower());
			}else if(playMode == "TankOfMini 2vs2")
			{
				Debug.Log("2v2");
				Network.InitializeServer(3,(Random.Range(2500,40001)),useNat);
				MasterServer.RegisterHost("TankOfMini 2vs2","room",hostDataComment + "," + Player_Information.GetPlayerName().ToLower());
			}
		}
	}


	public void FailedConnRetry()
	{
		CheckHostData();
	}
	
	/// <summary>
	/// Connection-timeout handler armed for eight seconds after each Network.Connect.
	/// </summary>
	public void TryToConnectTime()
	{
		FailedConnRetry();
	}
	
	/// <summary>
	/// In test mode, alternately requests the 1vs1 and 2vs2 lists, polls each five seconds later,
	/// and lists every host's players, GUID and comment in two columns.
	/// </summary>
	public void OnGUI()
	{
		if(is_TestMode == true)
		{
			GUILayout.Label(hostDataComment);
			
			// Only one request is outstanding at a time: the flag is cleared here and set again by
			// the poll method.
			if(getHostDataBool == true)
			{
				if(getHostDataState == true)
				{
					getHostDataBool = false;
					MasterServer.ClearHostList();
					MasterServer.RequestHostList("TankOfMini 1vs1");
					Invoke("TestGetHostData1v1",5);
				}else
				{
					getHostDataBool = false;
					MasterServer.ClearHostList();
					MasterServer.RequestHostList("TankOfMini 2vs2");
					Invoke("TestGetHostData2v2",5);
				}
			}
			
			GUILayout.BeginHorizontal();
			GUILayout.BeginVertical();
			if(hostDataList_1v1 != null)
			{
				for(int i=0; i<hostDataList_1v1.Length; i++)
				{
					GUILayout.Label("1v1 " + hostDataList_1v1[i].connectedPlayers + "/" + hostDataList_1v1[i].playerLimit + " GUID :" + hostDataList_1v1[i].guid + " comment : " + hostDataList_1v1[i].comment);
				}
			}
			GUILayout.EndVertical();
			GUILayout.Space(Screen.width * 0.5f);
			GUILayout.BeginVertical();
			if(hostDataList_2v2 != null)
			{
				for(int i=0; i<hostDataList_2v2.Length; i++)
				{
					GUILayout.Label("2v2 " + hostDataList_2v2[i].connectedPlayers + "/" + hostDataList_2v2[i].playerLimit + " GUID :" + hostDataList_2v2[i].guid + " comment : " + hostDataList_2v2[i].comment);
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}
		
		
		//State Check for Setting offer theoretical and fact scenario
		
		//State - Not Connected
		if(Network.peerType == NetworkPeerType.Disconnected)
		{
			//Matching.....
			return;
		}
		
		//State - Connecting
		if(Network.peerType == NetworkPeerType.Connecting)
		{
			return;
		}
		
		//State - Server
		if(Network.peerType == NetworkPeerType.Server)
		{
			return;
		}
		
		//State - Client
		if(Network.peerType == NetworkPeerType.Client)
		{
			return;
		}
	}
	
	/// <summary>
	/// Looks the component up on the main camera only while no reference is held; later calls reuse
	/// it.
	/// </summary>
	public void FindMainMenuTouch()
	{
		if(mainMenuTouch == null)
		{
			mainMenuTouch = Camera.main.GetComponent<MainMenuTouch>();
		}
	}
	
	/// <summary>
	/// Deactivates every object in loadingWallGroup, which takes the loading screen down.
	/// </summary>
	public void LoadingWallActive()
	{
		for(int i=0; i<mainMenuTouch.loadingWallGroup.Length; i++)
		{
			mainMenuTouch.loadingWallGroup[i].active = false;
		}
	}
	
	/// <summary>
	/// Runs 15 seconds after the first unanswered version poll. It stops version polling, cancels
	/// the match so the fetch loop ends, shows the warning frames and hides the loading wall, using
	/// the mainMenuTouch reference that FetchHostList already found.
	/// </summary>
	public void CheckGameVersionTimeOut()
	{
		CancelInvoke("RepeatCheckGameVersion");
		
		is_MatchCancel = true;
		for(int i=0; i<mainMenuTouch.warningFrame.Length; i++)
		{
			mainMenuTouch.warningFrame[i].active = true;
		}
		
		LoadingWallActive();
		
		return;
	}
	
	/// <summary>
	/// Marks matching as timed out so the next empty host list stops rescheduling fetches, shows
	/// "matching failed" on the loading wall and hides the wall two seconds later.
	/// </summary>
	public void MatchingTimeOut()
	{
		is_MatchingTimeOut = true;
		
		FindMainMenuTouch();
		
		mainMenuTouch.loadingWallFont.GetComponent<exSpriteFont>().text = "matching failed";
		
		Invoke("LoadingWallActive",2);
		
		return;
	}



	//A Temporary function for testing Nat capable function is wait for compelted
	public void TestNatCapableAgain()
	{
		if(Application.loadedLevelName == "MainMenu")
		{
			is_TestNatCapableAgain = true;
			
			//Offical Server
			Network.natFacilitatorIP = "lobby.tankbattle.example";
			Network.natFacilitatorPort = 50005;
			
			MasterServer.ipAddress = "lobby.tankbattle.example";
			MasterServer.port = 23466;
			
			Network.connectionTesterIP = "lobby.tankbattle.example";
			Network.connectionTesterPort = 10737;
			
			InvokeRepeating("NatCapable",1,2);
		}else
		{
			//In Battle Scene
			is_finishNatCapableTest = true;
			is_TestNatCapableAgain = false;
		}
	}
	




	/// <summary>
	/// Only HostListReceived is acted on; the fetch loop reads the flag on its next one-second
	/// tick.
	/// </summary>
	public void OnMasterServerEvent(MasterServerEvent msEvent)
	{
		if(msEvent == MasterServerEvent.HostListReceived)
		{
			is_hostListReceived = true;
		}
	}
	
	public void OnFailedToConnect(NetworkConnectionError info)
	{
		// Cancelling the pending timeout keeps the retry from running twice.
		CancelInvoke("TryToConnectTime");
	
		if(Application.loadedLevelName == "MainMenu")
		{
			// In the main menu, selection runs again at once on the same list; the random variants
			// skip the failed host through its "Filter" mark.
			FailedConnRetry();
		}
		// Outside the main menu, a server instance goes to EndMenu.
		if(Network.isServer && Application.loadedLevelName != "MainMenu")
		{
			Application.LoadLevel("EndMenu");
		}
	}
	
	
	
	/// <summary>
	/// Both timeouts are cancelled first so neither fires after the scene change.
	/// </summary>
	public void OnServerInitialized()
	{
		//Cancel Match TimeOut 
		CancelInvoke("MatchingTimeOut");
		
		//Cancel Connect TimeOut
		CancelInvoke("TryToConnectTime");
		
		if(is_VSPC == true)
		{
			// In the local modes the host takes player ID 0.
			instantiatePlayer.ID = 0;
			batterScore.is_connect = true;
			Application.LoadLevel("Modern Local");
		}else if(is_VSPC_RealModern == true)
		{
			instantiatePlayer.ID = 0;
			batterScore.is_connect = true;
			Application.LoadLevel("RealTank_Modern");
		}else
		{
			// Reports role, mode and NAT category as separate Typeis calls, each in its own
			// coroutine.
			Application.LoadLevel("Loading");
			StartCoroutine(testAddTypeNum.Typeis("server"));
			if(playMode == "TankOfMini 1vs1")
			{
				StartCoroutine(testAddTypeNum.Typeis("1v1"));
			}else if(playMode == "TankOfMini 2vs2")
			{
				StartCoroutine(testAddTypeNum.Typeis("2v2"));
			}
			
			if(hostDataComment == "Only as Client")
			{
				StartCoroutine(testAddTypeNum.Typeis("sys"));
			}else if(hostDataComment == "NAT Port")
			{
				StartCoroutine(testAddTypeNum.Typeis("port"));
			}else if(hostDataComment == "NAT fully")
			{
				StartCoroutine(testAddTypeNum.Typeis("full"));
			}
		}
	}
	
	
	/// <summary>
	/// Client-side counterpart of OnServerInitialized; it reports "client" instead of "server" and
	/// sends no mode.
	/// </summary>
	public void OnConnectedToServer()
	{
		//Cancel Match TimeOut 
		CancelInvoke("MatchingTimeOut");
		
		//Cancel Connect TimeOut
		CancelInvoke("TryToConnectTime");
		
		if(is_VSPC == true)
		{
			Application.LoadLevel("Modern Local");
		}else
		{
			Application.LoadLevel("Loading");
			StartCoroutine(testAddTypeNum.Typeis("client"));
			if(hostDataComment == "Only as Client")
			{
				StartCoroutine(testAddTypeNum.Typeis("sys"));
			}else if(hostDataComment == "NAT Port")
			{
				StartCoroutine(testAddTypeNum.Typeis("port"));
			}else if(hostDataComment == "NAT fully")
			{
				StartCoroutine(testAddTypeNum.Typeis("full"));
			}
		}
	}
	
	
	public void OnPlayerConnected()
	{
		
		
	}
	
	
	/// <summary>
	/// Removes the departed player's buffered RPCs and network-instantiated objects so they are not
	/// replayed or left behind; when time is stopped, the loaded counter in sceneControl is first
	/// reduced by one.
	/// </summary>
	public void OnPlayerDisconnected(NetworkPlayer player)
	{
		if(Time.timeScale == 0)
		{
			sceneControl.modernWasLoadedNumber -= 1;
			
		}
		Network.RemoveRPCs(player);
		Network.DestroyPlayerObjects(player);
		
		
	}
	
	
	/// <summary>
	/// Removes this peer's own buffered RPCs, then moves from an online or local match scene to its
	/// matching end scene; any other scene is left as it is.
	/// </summary>
	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		//Clean
		Network.RemoveRPCs(Network.player);
		if(Application.loadedLevelName == "Modern")
		{
			Application.LoadLevel("EndMenu");
		}else if(Application.loadedLevelName == "Modern Local")
		{
			Application.LoadLevel("EndMenu Local");
		}
	}
	
	//For Test
	
	
	public void TestGetHostData1v1()
	{
		// Stores the 1vs1 result, switches the next request to 2vs2 and lets OnGUI send it.
		hostDataList_1v1 = MasterServer.PollHostList();
		getHostDataState = false;
		getHostDataBool = true;
		MasterServer.ClearHostList();
	}
	
	public void TestGetHostData2v2()
	{
		// Mirror of the 1vs1 poll, switching the next request back to 1vs1.
		hostDataList_2v2 = MasterServer.PollHostList();
		getHostDataState = true;
		getHostDataBool = true;
		MasterServer.ClearHostList();
	}
}
