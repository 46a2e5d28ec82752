/*
 * Collects every WallUpDown among its children and raises them all at once when the w key is
 * pressed or a bullet enters its trigger. Wave instead raises them one per 0.1 s, advancing i and
 * resetting it after the last one.
 */
using UnityEngine;

[System.Serializable]
public class WallMasterControl : MonoBehaviour
{
	public WallUpDown[] wallupdown;
	public float time;
	public int i;
	public bool @bool;

	public virtual void Awake ()
	{
		wallupdown = gameObject.GetComponentsInChildren<WallUpDown>();
		
		time = Time.time;
		i = 0;
	}
	public virtual void Update ()
	{
		if(Input.GetKeyDown("w"))
		{
			Debug.Log("W");
			@bool = true;
		}
		
		AllUpDown();
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "bullet")
			@bool = true;	
		
	}
	
	public virtual void AllUpDown()
	{
		if(@bool)
		{
			foreach(WallUpDown element in wallupdown)
			{
				element.STATE = 1;
				element.@bool = true;
			}
			
			// Cleared after one pass, so each trigger sets every wall rising once.
			@bool = false;
		}
	}
	public virtual void Wave()
	{
		if(@bool)
		{
			if(Time.time - time > 0.1f)
			{
				time = Time.time;
				if(i < wallupdown.Length)
				{
					Debug.Log(i);
					wallupdown[i].STATE = 1;
					wallupdown[i].@bool = true;	
					i ++;
				}
				
			}
			if(i >= wallupdown.Length)
			{
				i = 0;
				@bool = false;
			}
		}
	}
}
