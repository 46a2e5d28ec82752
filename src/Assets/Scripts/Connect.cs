/*
 * Draws a connection-status panel with Unity's legacy Network API and hands off to the game scene
 * once a link exists. While disconnected, the panel lets the user edit connectToIP. Once this peer
 * is a client or a server, a one-shot step guarded by @bool runs. It copies the local network
 * player's number into instantiatePlayer.ID, sets batterScore.is_connect and loads a scene chosen
 * by role and is_VSPC. The disconnect callbacks re-arm @bool, reset instantiatePlayer.tankNum and
 * return to MainMenu, so the hand-off can run again on the next connection.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Connect : MonoBehaviour
{
	public InstantiatePlayer instantiatePlayer;

	public BatterScore batterScore;

	public SceneControl sceneControl;

	public string connectToIP;

	public int connectPort;

	public int playerNumber;

	public bool is_VSPC;

	public bool @bool;

	public Connect()
	{
		connectToIP = "127.0.0.1";
		connectPort = 10001;
		playerNumber = 2;
		@bool = true;
	}

	public virtual void OnGUI()
	{
		// OnGUI runs every GUI event, so the panel is rebuilt from Network.peerType each time
		// rather than from stored state.
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			GUILayout.Label("Connection status: Disconnected");
			GUILayout.BeginHorizontal();
			GUILayout.Space(480f);
			GUILayout.BeginVertical();
			GUILayout.BeginHorizontal();
			// The text field writes straight back into connectToIP, so edits persist between
			// frames.
			connectToIP = GUILayout.TextField(connectToIP, GUILayout.MinWidth(100f));
			if (GUILayout.Button("Reflash IP", GUILayout.MinHeight(50f), GUILayout.MinHeight(50f)))
			{
				// Range with int arguments excludes the upper bound, so num is 0 or 1 and one of
				// the two branches always replaces the address.
				int num = UnityEngine.Random.Range(0, 2);
				if (num == 0)
				{
					connectToIP = "192.168.1.113";
				}
				else if (num == 1)
				{
					connectToIP = "192.168.1.111";
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}
		else
		{
			if (Network.peerType == NetworkPeerType.Connecting)
			{
				GUILayout.Label("Connection status: Connecting");
			}
			else if (Network.peerType == NetworkPeerType.Client)
			{
				GUILayout.Label("Connection status: Client!");
				GUILayout.Label(RuntimeServices.op_Addition("Ping to server: ", Network.GetAveragePing(Network.connections[0])));
				// Without this flag the scene load would fire on every GUI event while connected;
				// it stays false until a disconnect callback sets it back to true.
				if (@bool)
				{
					@bool = false;
					// The network player's string form is parsed as an int; InstantiatePlayer
					// later uses this ID to choose the spawn point and team.
					instantiatePlayer.ID = int.Parse(Network.player.ToString());
					batterScore.is_connect = true;
					if (is_VSPC)
					{
						Application.LoadLevel("Modern Local");
					}
					else
					{
						Application.LoadLevel("Loading");
					}
				}
			}
			else if (Network.peerType == NetworkPeerType.Server)
			{
				GUILayout.Label("Connection status: Server!");
				GUILayout.Label(RuntimeServices.op_Addition("Connections: ", Network.connections.Length));
				if (Network.connections.Length >= 1)
				{
					GUILayout.Label(RuntimeServices.op_Addition("Ping to first player: ", Network.GetAveragePing(Network.connections[0])));
				}
				if (@bool)
				{
					@bool = false;
					instantiatePlayer.ID = int.Parse(Network.player.ToString());
					batterScore.is_connect = true;
					if (is_VSPC)
					{
						// A server in VS mode goes to VSPCMenu, whereas a client in the same mode
						// loads Modern Local.
						Application.LoadLevel("VSPCMenu");
					}
					else
					{
						Application.LoadLevel("Loading");
					}
				}
			}
			if (GUILayout.Button("Disconnect"))
			{
				// The argument is the timeout in milliseconds that Unity allows for telling
				// connected peers before closing.
				Network.Disconnect(200);
			}
		}
	}

	public virtual void OnConnectedToServer()
	{
		Debug.Log("This CLIENT has connected to a server");
	}

	public virtual void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		// Clears the buffered RPCs that this peer sent, so they do not replay if it connects
		// again.
		Network.RemoveRPCs(Network.player);
		@bool = true;
		// Tank choice falls back to 1, which InstantiatePlayer maps to tank01.
		instantiatePlayer.tankNum = 1;
		// Leaving EndMenu in place keeps the results screen visible after the link drops.
		if (Application.loadedLevelName != "EndMenu")
		{
			Application.LoadLevel("MainMenu");
		}
	}

	public virtual void OnFailedToConnect(NetworkConnectionError error)
	{
		Debug.Log(RuntimeServices.op_Addition("Could not connect to server: ", error));
	}

	public virtual void OnPlayerConnected(NetworkPlayer player)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Player connected from: ", player.ipAddress), ":"), player.port));
	}

	public virtual void OnServerInitialized()
	{
		Debug.Log("Server initialized and ready");
	}

	public virtual void OnPlayerDisconnected(NetworkPlayer player)
	{
		// The server drops buffered RPCs from the departed player so that later joiners do not
		// receive them.
		Network.RemoveRPCs(player);
		@bool = true;
		instantiatePlayer.tankNum = 1;
		if (Application.loadedLevelName != "EndMenu")
		{
			Application.LoadLevel("MainMenu");
		}
	}

	public virtual void OnFailedToConnectToMasterServer(NetworkConnectionError info)
	{
		Debug.Log(RuntimeServices.op_Addition("Could not connect to master server: ", info));
	}

	public virtual void OnNetworkInstantiate(NetworkMessageInfo info)
	{
		Debug.Log(RuntimeServices.op_Addition("New object instantiated by ", info.sender));
	}

	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
	}

	public virtual void Main()
	{
	}
}
