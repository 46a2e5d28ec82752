/*
 * Raises the point transform while any player of another team is inside the trigger, and lowers it
 * once none remain, moving 0.5 units per physics tick between minHeight and maxHeight.
 */
using UnityEngine;

[System.Serializable]
public class FanYinWallUpDown : MonoBehaviour
{
	public Transform point;
	public int maxHeight = 0;
	public int minHeight = 0;
	public string team = string.Empty;
	/// <summary>
	/// Number of opposing-team player colliders now inside the trigger; each enter adds one and
	/// each exit subtracts one.
	/// </summary>
	private int enterCount;

	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
			if(other.transform.root.GetComponent<PlayerProperty>().playerteam != team)
			enterCount += 1;
	}
	public virtual void OnTriggerExit (Collider other)
	{
		if(other.tag == "Player")
			if(other.transform.root.GetComponent<PlayerProperty>().playerteam != team)
			enterCount -= 1;	
	}
	public virtual void FixedUpdate ()
	{
		if(enterCount != 0)
		{
			if(point.localPosition.y < maxHeight)
				point.transform.Translate(0,0.5f,0);
		}
		else
		{
			if(point.localPosition.y > minHeight)
				point.transform.Translate(0,-0.5f,0);	
		}
	}
}
