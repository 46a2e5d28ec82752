/*
 * Tracks a wall's hit points across the network and drives the WallUpDownG on the same object
 * through GunUp and GunDown RPCs. Enemy bullets and grenades that are not flagged is_network send
 * BeHit to all peers, while a same-team hit opens the wall with GunDown. While hp stays above
 * zero, Update cycles the wall: once it is at STATE 3, it waits three seconds and then raises it
 * again.
 */
using UnityEngine;

[System.Serializable]
public class WallHp : MonoBehaviour
{
	public float hp = 1000;
	public string team = string.Empty;
	public bool @bool = true;
	public bool bool2 = true;
	public float time;

	// Update is called once per frame
	public virtual void Update ()
	{
		if(hp <= 0)
		{
			// @bool makes the final GunDown go out only once after hp reaches zero.
			if(@bool)
			{
				@bool = false;
				networkView.RPC ("GunDown" ,RPCMode.All);
			}
		}
		else
		{
			if(bool2)
			{
				// For example, with time at 0 and STATE 3 first seen at 3.5 s, the wall is raised
				// on the first frame after 6.5 s.
				if(Time.time - time > 3)
				{
					if (this.gameObject.GetComponent<WallUpDownG>().STATE == 3)
					{
						time = Time.time;
						bool2 = false;	
					}
				}
			}
			else
			{
				if(Time.time - time > 3)
				{
					time = Time.time;
					bool2 = true;	
					networkView.RPC ("GunUp" ,RPCMode.All);
				}	
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "bullet")
		{
			if(other.GetComponent<BulletProperty>().team != team)
			{
				if(!other.GetComponent<BulletProperty>().is_network)
				{
					float damage = other.GetComponent<BulletProperty>().damage;
					networkView.RPC ("BeHit" , RPCMode.All , damage);
					Debug.Log (this.gameObject.name + "be Hit , this is a bullet");
				}
			}
			else
			{
				Debug.Log ("Same team hit , Open the door");
				networkView.RPC ("GunDown" ,RPCMode.All);
			}
		}
		if(other.tag == "grenade")
		{
			if(other.GetComponent<GrenadeProperty>().team != team)
			{
				if(!other.GetComponent<GrenadeProperty>().is_network)
				{
					float damage = other.GetComponent<GrenadeProperty>().damage;
					networkView.RPC ("BeHit" , RPCMode.All , damage);
					Debug.Log (this.gameObject.name + "be Hit , this is a grenade");
				}
			}
			else
			{
				Debug.Log ("Same team hit , Open the door");
				networkView.RPC ("GunDown" ,RPCMode.All);
			}
		}
	}
	
	[RPC]
	public virtual void BeHit (float damage)
	{
		hp -= damage ;
	}
	[RPC]
	public virtual void GunUp ()
	{
		this.gameObject.GetComponent<WallUpDownG>().STATE = 1;
		this.gameObject.GetComponent<WallUpDownG>().@bool = true;
	}
	[RPC]
	public virtual void GunDown ()
	{
		this.gameObject.GetComponent<WallUpDownG>().STATE = 3;
		this.gameObject.GetComponent<WallUpDownG>().@bool = true;
	}
}
