/*
 * Ten times a second, after a one-second delay, sets this object's Euler angles to those of
 * tankdown minus (270, 180, 0).
 */
using UnityEngine;

[System.Serializable]
public class TracksRotate : MonoBehaviour
{
	public Transform tankdown;
	
	// Use this for initialization
	public virtual void Start ()
	{
		InvokeRepeating ("TankRotate", 1, 0.1f);
	}

	public virtual void TankRotate()
	{
		transform.eulerAngles = tankdown.eulerAngles - new Vector3(270,180,0);
	}
}
