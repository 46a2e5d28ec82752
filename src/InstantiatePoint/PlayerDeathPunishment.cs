using UnityEngine;

/**
 * 	time is lock respawn second
 */ 

public class PlayerDeathPunishment : MonoBehaviour {

	public int time;

	/// <summary>
	/// Each call adds one second to the respawn lock, up to 10.
	/// </summary>
	public void PunishmentTime ()
	{
		if(time < 10)		// Can't > 10s
			time ++;
	}
}
