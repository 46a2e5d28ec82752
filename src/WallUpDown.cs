/*
 * While @bool is set, moves a wall 0.1 units per frame: STATE 1 rises to up_height, STATE 2 sinks
 * to down_height, and STATE 3 returns to normal_height. STATE2 remembers the last extreme reached
 * (1 for up, 2 for down) and is reset to 0 on returning to normal.
 */
using UnityEngine;

[System.Serializable]
public class WallUpDown : MonoBehaviour
{
	public float normal_height = 0;
	public float up_height = 0;
	public float down_height = 0;
	public int STATE = 0;
	public int STATE2 = 0;
	public bool @bool = false;

	public virtual void Awake ()
	{
	}
	
	public virtual void Update ()
	{
		if(@bool)
		{
			// After the wall reaches up or down, the next activation always sends it back toward
			// normal_height, whatever STATE was requested; for example, a second hit on a raised
			// wall lowers it.
			if(STATE2 == 1 || STATE2 == 2)
				STATE = 3;
			
				if(STATE == 1)
					Up();
				else if(STATE == 2)
					Down();
				else if(STATE == 3)
					Normal();	
		}
	}

	public virtual void Normal()
	{
		if(STATE2 == 1)
		{
			if(transform.position.y > normal_height)
			{
				transform.Translate(0,-0.1f,0);
			}
			else
			{
				Vector3 position = transform.position;
				position.y = normal_height;
				transform.position = position;
				@bool = false;
				STATE2 = 0;
			}
		}
		else if(STATE2 == 2)
		{
			if(transform.position.y < normal_height)
			{
				transform.Translate(0,0.1f,0);
			}
			else
			{
				Vector3 position = transform.position;
				position.y = normal_height;
				transform.position = position;
				@bool = false;
				STATE2 = 0;
			}
		}
	}
	public virtual void Up()
	{
		if(transform.position.y < up_height)
		{
			transform.Translate(0,0.1f,0);
		}
		else
		{
			Vector3 position = transform.position;
			position.y = up_height;
			transform.position = position;
			@bool = false;
			STATE2 = 1;
		}
	}
	public virtual void Down()
	{
		if(transform.position.y > down_height)
		{
			transform.Translate(0,-0.1f,0);
		}
		else
		{
			Vector3 position = transform.position;
			position.y = down_height;
			transform.position = position;
			@bool = false;
			STATE2 = 2;
		}
	}
}
