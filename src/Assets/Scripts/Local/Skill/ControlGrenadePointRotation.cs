/*
 * Every 0.1 seconds, starting at once, pins both grenade points to a world pitch of -35 degrees,
 * then zeroes their local yaw and roll.
 */
using UnityEngine;

[System.Serializable]
public class ControlGrenadePointRotation : MonoBehaviour 
{
	public Transform leftPoint;
	public Transform rightPoint;
	void Start()
	{
		InvokeRepeating("RotationControl",0f,0.1f);
	}
	public void RotationControl()
	{
		// 先设整体，再设局部
		Vector3 leftAngles = leftPoint.eulerAngles;
		leftAngles.x = -35;
		leftPoint.eulerAngles = leftAngles;
		
		// Each axis is written back before the next one is read, so every step starts from the
		// pose the previous step produced.
		Vector3 leftLocalAnglesY = leftPoint.localEulerAngles;
		leftLocalAnglesY.y = 0;
		leftPoint.localEulerAngles = leftLocalAnglesY;
		
		Vector3 leftLocalAnglesZ = leftPoint.localEulerAngles;
		leftLocalAnglesZ.z = 0;
		leftPoint.localEulerAngles = leftLocalAnglesZ;
		
		
		Vector3 rightAngles = rightPoint.eulerAngles;
		rightAngles.x = -35;
		rightPoint.eulerAngles = rightAngles;
		
		Vector3 rightLocalAnglesY = rightPoint.localEulerAngles;
		rightLocalAnglesY.y = 0;
		rightPoint.localEulerAngles = rightLocalAnglesY;
		
		Vector3 rightLocalAnglesZ = rightPoint.localEulerAngles;
		rightLocalAnglesZ.z = 0;
		rightPoint.localEulerAngles = rightLocalAnglesZ;
	}
}
