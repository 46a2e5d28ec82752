/*
 * Spawns the local player's tank once over the network when @bool becomes true. Update clears the
 * flag at once, so only one spawn happens per set. It then picks the spawn point and team from ID,
 * or a fixed point and team "A" when is_RealModern is set, and the prefab from tankNum.
 * Spawnplayer is queued through Invoke with zero delay instead of being called directly. It
 * network-instantiates the prefab and copies the spawn point, team and ID into the new object's
 * PlayerProperty.
 */
using System;
using UnityEngine;

[Serializable]
public class InstantiatePlayer : MonoBehaviour
{
	public GameObject playerPrefab;

	public GameObject tank01;

	public GameObject tank02;

	public GameObject tank03;

	public GameObject tank04;

	public GameObject tank05;

	public GameObject tank06;

	public GameObject tank07;

	public int ID;

	public int tankNum;

	public string team;

	public string playername;

	public bool @bool;

	public GameObject bornPoint;

	public GameObject myNewTrans;

	public bool is_RealModern;

	public InstantiatePlayer()
	{
		tankNum = 1;
	}

	public virtual void Start()
	{
		// Start resets the choice to tank01, overriding any value set in the Inspector or before
		// Start.
		tankNum = 1;
	}

	public virtual void Update()
	{
		if (@bool)
		{
			@bool = false;
			if (!is_RealModern)
			{
				// IDs 0 and 2 go to team A and IDs 1 and 3 to team B, so team A takes the even
				// IDs; any other ID keeps the previous bornPoint and team.
				switch (ID)
				{
					case 0:
						// Find returns null when no object has this name, and Spawnplayer then
						// throws on bornPoint.transform.
						bornPoint = GameObject.Find("A_BornPoint1");
						team = "A";
						break;
					case 1:
						bornPoint = GameObject.Find("B_BornPoint1");
						team = "B";
						break;
					case 2:
						bornPoint = GameObject.Find("A_BornPoint2");
						team = "A";
						break;
					case 3:
						bornPoint = GameObject.Find("B_BornPoint2");
						team = "B";
						break;
				}
			}
			else
			{
				bornPoint = StaticSceneObj_RealTank.staticPlayerBornPoint.gameObject;
				team = "A";
			}
			// A value outside 1 to 7 leaves playerPrefab at whatever it held before.
			switch (tankNum)
			{
				case 1:
					playerPrefab = tank01;
					break;
				case 2:
					playerPrefab = tank02;
					break;
				case 3:
					playerPrefab = tank03;
					break;
				case 4:
					playerPrefab = tank04;
					break;
				case 5:
					playerPrefab = tank05;
					break;
				case 6:
					playerPrefab = tank06;
					break;
				case 7:
					playerPrefab = tank07;
					break;
			}
			Invoke("Spawnplayer", 0f);
		}
	}

	public virtual void Spawnplayer()
	{
		// The final argument is the network group, 1; the cast works because Network.Instantiate
		// returns an Object.
		myNewTrans = (GameObject)Network.Instantiate(playerPrefab, bornPoint.transform.position, bornPoint.transform.rotation, 1);
		myNewTrans.GetComponent<PlayerProperty>().bornPoint = bornPoint;
		myNewTrans.GetComponent<PlayerProperty>().playerteam = team;
		myNewTrans.GetComponent<PlayerProperty>().playerID = ID;
	}

	public virtual void Main()
	{
	}
}
