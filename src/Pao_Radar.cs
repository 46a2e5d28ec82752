/*
 * On the non-client side, collects enemy players and AI tanks that are inside the trigger. Once a
 * second it tells every peer to raise or lower the child GunlUpDown, depending on whether any were
 * seen. The list is cleared after each check, so only targets that OnTriggerStay reported during
 * the last second count.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Pao_Radar : MonoBehaviour
{
	public string team;
	public ArrayList tanks = new ArrayList();

	// Use this for initialization
	public virtual void Start ()
	{
		if(Network.isClient)
			enabled = false;
		else
			InvokeRepeating("CheckArr",0,1);
	}
	public virtual void Update ()
	{
		if(Network.isClient)
			enabled = false;
	}

	public virtual void OnTriggerStay (Collider other)
	{
		// Set to false when the collider is already listed, so each object appears at most once.
		bool check = true;
		
		if(other.tag == "Player")
		{
			if(other.transform.root.GetComponent<PlayerProperty>().playerteam != team)
			{
				// An empty list gets the object directly; the duplicate scan below then finds it,
				// so it is not added twice.
				if(tanks.Count == 0)
					tanks.Add(other.gameObject);
				
				if(tanks.Count > 0)
				{
					foreach(GameObject tank in tanks)
						if(tank == other.gameObject)
						check = false;
					
					if(check)
						tanks.Add(other.gameObject);		 
				}
			}	
		}
		else if(other.tag == "AITank")
		{
			if(other.transform.root.GetComponent<AITankProperty>().team != team)
			{
				if(tanks.Count == 0)
					tanks.Add(other.gameObject);
				
				if(tanks.Count > 0)
				{
					foreach(GameObject tank in tanks)		
						if(tank == other.gameObject)
						check = false;
					
					if(check)
						tanks.Add(other.gameObject);		 
				}
			}
		}
	}
	public virtual void OnTriggerExit (Collider other)
	{
		if(other.tag == "Player" || other.tag == "AITank")
			for(int a = 0; a < tanks.Count; a ++)
				if(other.gameObject == tanks[a])
				tanks.RemoveAt(a);
	}
	public virtual void CheckArr()
	{
		bool check = false;

		if(tanks.Count != 0)
		{
			// Destroyed objects compare equal to null in Unity, so a list that holds only
			// destroyed tanks lowers the gun.
			foreach(GameObject tank in tanks)	
				if(tank != null)
					check = true;
		}
		
		if(check)
			networkView.RPC ("GunUp", RPCMode.All);
		else
			networkView.RPC ("GunDown", RPCMode.All);
		
		tanks.Clear();
	}
	
	[RPC]
	public virtual void GunUp()
	{
		gameObject.GetComponentInChildren<GunlUpDown>().STATE = 1;
		gameObject.GetComponentInChildren<GunlUpDown>().@bool = true;
	}
	[RPC]
	public virtual void GunDown()
	{
		gameObject.GetComponentInChildren<GunlUpDown>().STATE = 3;
		gameObject.GetComponentInChildren<GunlUpDown>().@bool = true;
	}
}
