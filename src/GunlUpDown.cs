/*
 * While @bool is set, moves this object 0.2 units per frame, toward up_height when STATE is 1 or
 * toward normal_height when STATE is 3.
 */
using UnityEngine;

[System.Serializable]
public class GunlUpDown : MonoBehaviour
{
	public float normal_height = 0;
	public float up_height = 0;
	public float down_height = 0;
	public int  STATE =0;
	public bool @bool = false;

	public virtual void Update ()
	{
		if(@bool)
		{
			if(STATE == 1)
				Up();
			else if(STATE == 3)
				Normal();	
		}
	}

	public virtual void Normal()
	{
		if(transform.position.y > normal_height)
		{
			transform.Translate(0,-0.2f,0);
		}
		else
		{
			// Reaching the target puts y exactly on the height, which removes any overshoot from
			// the last step, and clears @bool to end the move.
			Vector3 position = transform.position;
			position.y = normal_height;
			transform.position = position;
			@bool = false;
		}
	}
	public virtual void Up()
	{
		if(transform.position.y < up_height)
		{
			transform.Translate(0,0.2f,0);
		}
		else
		{
			Vector3 position = transform.position;
			position.y = up_height;
			transform.position = position;
			@bool = false;
		}
	}
}
