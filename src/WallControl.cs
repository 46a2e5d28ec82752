/*
 * Makes the parent's WallUpDown rise when a bullet-tagged collider enters this trigger; the parent
 * component is looked up once, in Awake.
 */
using UnityEngine;

[System.Serializable]
public class WallControl : MonoBehaviour
{
	public WallUpDown wallupdown;

	public virtual void Awake ()
	{
		wallupdown = transform.parent.gameObject.GetComponent(typeof(WallUpDown)) as WallUpDown;
	}
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "bullet")
		{
			wallupdown.STATE = 1;
			wallupdown.@bool = true;
		}
	}
}
