/*
 * Holds the address, port, player count and play mode for the next network session as statics,
 * written through plain setters and read back through getters.
 */
using UnityEngine;

public class Network_Information : MonoBehaviour {

	static private string connectToIP = "127.0.0.1";
	static private int connectPort = 10001;
	static private int playerNumber = 2;
	static private string playMode = string.Empty;	//	1v0 , 1v1 > PvTank 	 2v1 , 2v2 , 2v3 > PvP	

	static private bool is_PlayerWithFriend = false;

	static public string GetConnectToIP ()
	{	return connectToIP;	}

	static public void SetConnectToIP (string IP)
	{	connectToIP = IP;	}

	static public int GetConnectPort ()
	{	return connectPort;	}

	static public void SetConnectPort (int port)
	{	connectPort = port;	}

	static public int GetPlayerNumber ()
	{	return playerNumber;	}
	
	static public void SetPlayerNumber (int num)
	{	playerNumber = num;	}

	static public string GetPlayMode ()
	{	return playMode;	}

	static public void SetPlayMode (string str)
	{	playMode = str;	}

	/// <summary>
	/// A read-once flag: it returns the stored value and clears it on every call, so a second read
	/// gives false unless SetIs_PlayerWithFriend(true) runs again.
	/// </summary>
	static public bool GetIs_PlayerWithFriend ()
	{
		if(is_PlayerWithFriend == true)
		{
			is_PlayerWithFriend = false;
			return true;
		}
		else
		{
			is_PlayerWithFriend = false;
			return false;
		}
	}
	
	static public void SetIs_PlayerWithFriend (bool @bool)
	{	is_PlayerWithFriend = @bool;	}

}
