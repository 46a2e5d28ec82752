/*
 * Shows one game message at a time in messageFont and clears it showTime seconds later. The
 * instance whose networkView is the local one becomes localBatterMessage, and the static helpers
 * format tower, base and kill events for it. Until that instance has started, they show nothing.
 */
using UnityEngine;

[System.Serializable]
public class BatterMessage : MonoBehaviour
{
	[System.NonSerialized] public static BatterMessage localBatterMessage;

	public exSpriteFont messageFont;
	public float showTime = 3;
	public bool is_Death;

	public void Start ()
	{
		if (networkView.isMine)
			localBatterMessage = this;
	}

	public void Update ()
	{
		// The flag is consumed once, and only the local player's instance shows "respawn".
		if (is_Death)
		{
			is_Death = false;
			if (networkView.isMine)
				ShowMessage ("respawn");
		}
	}

	[RPC]
	public void WhoKillWho (string killer, string victim, string victimTeam)
	{
		Show (killer + " destroyed " + victim + " (team " + victimTeam + ")");
	}

	public static void TowerbeDestroyMessage (string towerName, string team, string percent)
	{
		// A percent of "0%" is worded as destroyed rather than as hp.
		if (percent == "0%")
			Show ("team " + team + " " + towerName + " destroyed");
		else
			Show ("team " + team + " " + towerName + " hp " + percent);
	}

	public static void TowerbeCapture (string tower, string team)
	{
		Show ("team " + team + " captured " + tower);
	}

	public static void TowerIsNeutralization (string tower)
	{
		Show (tower + " is neutral");
	}

	public static void BasebeHitMessage (string team)
	{
		Show ("team " + team + " base under attack");
	}

	static void Show (string message)
	{
		if (localBatterMessage != null)
			localBatterMessage.ShowMessage (message);
	}

	public void ShowMessage (string message)
	{
		messageFont.text = message;
		// Cancelling the pending hide gives a new message its full showTime.
		CancelInvoke ("HideMessage");
		Invoke ("HideMessage", showTime);
	}

	public void HideMessage ()
	{
		messageFont.text = string.Empty;
	}
}
