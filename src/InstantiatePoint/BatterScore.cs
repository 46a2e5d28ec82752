/*
 * Keeps the per-match scoreboard for four player slots, numbered 0 to 3, on every networked peer.
 * Once is_connect is raised, Update puts the local player's name in its own slot and sends it with
 * a buffered RPC, and the Send*_name handlers fill the same slot on the other peers. The kill and
 * death RPCs then credit whichever slot's stored name equals the last hitter's name, so names must
 * be exchanged before kills can count. CleanData puts every field back to its starting value
 * between matches.
 */
using UnityEngine;

public class BatterScore : MonoBehaviour
{
	public InstantiatePlayer instantiatePlayer;

	/// <summary>
	/// Stays "Disconnect" until RPCWhoTeamWin overwrites it with the reported team.
	/// </summary>
	public string whoTeamWin = "Disconnect";
	public string localPlayerTeam;
	public int usingTankNum;

	public string player01_name;
	public string player02_name;
	public string player03_name;
	public string player04_name;

	public int player01_killplayer;
	public int player02_killplayer;
	public int player03_killplayer;
	public int player04_killplayer;

	public int player01_killtank;
	public int player02_killtank;
	public int player03_killtank;
	public int player04_killtank;

	public int player01_death;
	public int player02_death;
	public int player03_death;
	public int player04_death;

	public int player01_score;
	public int player02_score;
	public int player03_score;
	public int player04_score;

	/// <summary>
	/// Set from outside; Update clears it straight away, so each raise sends the name once.
	/// </summary>
	public bool is_connect = false;

	void Update () {
		if(is_connect == true)
		{
			is_connect = false;
			// An ID outside 0 to 3 matches no case, so no name is stored or sent.
			switch (instantiatePlayer.ID)
			{
			case 0:
				player01_name = Player_Information.GetPlayerName();
				// OthersBuffered keeps the call in the network buffer, so peers that connect later
				// also receive this name.
				networkView.RPC("SendPlayer01_name", RPCMode.OthersBuffered, player01_name);
				break;
			case 1:
				player02_name = Player_Information.GetPlayerName();
				networkView.RPC("SendPlayer02_name", RPCMode.OthersBuffered, player02_name);
				break;
			case 2:
				player03_name = Player_Information.GetPlayerName();
				networkView.RPC("SendPlayer03_name", RPCMode.OthersBuffered, player03_name);
				break;
			case 3:
				player04_name = Player_Information.GetPlayerName();
				networkView.RPC("SendPlayer04_name", RPCMode.OthersBuffered, player04_name);
				break;
			}
		}
	}

	public void CleanData ()
	{
		whoTeamWin = "Disconnect";
		localPlayerTeam = string.Empty;
		usingTankNum = 0;
		
		player01_name = string.Empty;
		player02_name = string.Empty;
		player03_name = string.Empty;
		player04_name = string.Empty;
		
		player01_killplayer = 0;
		player02_killplayer = 0;
		player03_killplayer = 0;
		player04_killplayer = 0;
		
		player01_killtank = 0;
		player02_killtank = 0;
		player03_killtank = 0;
		player04_killtank = 0;
		
		player01_death = 0;
		player02_death = 0;
		player03_death = 0;
		player04_death = 0;
		
		player01_score = 0;
		player02_score = 0;
		player03_score = 0;
		player04_score = 0;
	}

	[RPC]
	public void SendPlayer01_name (string name)
	{	player01_name = name;	}

	[RPC]
	public void SendPlayer02_name (string name)
	{	player02_name = name;	}

	[RPC]
	public void SendPlayer03_name (string name)
	{	player03_name = name;	}

	[RPC]
	public void SendPlayer04_name (string name)
	{	player04_name = name;	}

	/// <summary>
	/// Counts a death for slot id, then credits the killer by comparing whoLastHit with the stored
	/// names in slot order. The first match wins. A name that matches no slot credits nobody, but
	/// the death still counts.
	/// </summary>
	[RPC]
	public void RPCPlayerIsDeath (int id, string whoLastHit, int score)
	{
		switch(id)
		{
		case 0:
			player01_death ++;
			break;
		case 1:
			player02_death ++;
			break;
		case 2:
			player03_death ++;
			break;
		case 3:
			player04_death ++;
			break;
		}

		if(whoLastHit == player01_name)
		{
			player01_killplayer ++;
			player01_score += score;
		}
		else if(whoLastHit == player02_name)
		{
			player02_killplayer ++;
			player02_score += score;
		}
		else if(whoLastHit == player03_name)
		{
			player03_killplayer ++;
			player03_score += score;
		}
		else if(whoLastHit == player04_name)
		{
			player04_killplayer ++;
			player04_score += score;
		}
	}

	[RPC]
	public void RPCAITankIsDeath (string whoLastHit, int score)
	{
		if(whoLastHit == player01_name)
		{
			player01_killtank ++;
			player01_score += score;
		}
		else if(whoLastHit == player02_name)
		{
			player02_killtank ++;
			player02_score += score;
		}
		else if(whoLastHit == player03_name)
		{
			player03_killtank ++;
			player03_score += score;
		}
		else if(whoLastHit == player04_name)
		{
			player04_killtank ++;
			player04_score += score;
		}
	}

	[RPC]
	public void RPCWhoTeamWin (string team)
	{
		whoTeamWin = team;
		// Team A is slots 0 and 2 and team B is slots 1 and 3, and each winner gets 500 points.
		// Any other team string only records the result.
		if(whoTeamWin == "A")
		{
			player01_score += 500;
			player03_score += 500;
		}
		else if(whoTeamWin == "B")
		{
			player02_score += 500;
			player04_score += 500;
		}
	}
}
