/*
 * Keeps the locally owned body above a minimum height and limits its pitch and roll to about 30
 * degrees either way. Start schedules LimitHeightAndRotation every half second, beginning after
 * one second. Whenever an angle is clamped, angular velocity is zeroed so the physics does not tip
 * the body straight back out of range.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

[Serializable]
public class RotateControl : MonoBehaviour
{
	public float rotationX;

	public float rotationZ;

	public float minHeight;

	public virtual void Start()
	{
		if (GetComponent<NetworkView>().isMine) 
		{
			InvokeRepeating("LimitHeightAndRotation", 1f, 0.5f);
		}
	}

	public virtual void LimitHeightAndRotation()
	{
		Vector3 position;
		// The body is lifted to 8 units above minHeight, not just to minHeight.
		if (!(gameObject.transform.position.y >= minHeight))
		{
			position = gameObject.transform.position;
            position.y = minHeight + 8;
            gameObject.transform.position = position;
		}
		
		// Euler angles come in the range 0–360. Values in (30, 180] snap to 30 and values in (180,
		// 330) snap to 330, which is −30. For example, x=45 becomes 30 and x=300 becomes 330,
		// while 20 and 340 are left as they are.
		rotationX = transform.eulerAngles.x;
		if (!(rotationX >= -0.5f))
		{
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			rotationX = 0;
		}
		
		if (!(rotationX <= 30) && !(rotationX > 180))
		{
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			rotationX = 30;
		}
		
		if (!(rotationX <= 180) && !(rotationX >= 330))
		{
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			rotationX = 330;
		}
		
		if (!(rotationX <= 360))
		{
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			rotationX = 360;
		}
		
		rotationZ = transform.eulerAngles.z;
		if (!(rotationZ >= -0.5f))
		{
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			rotationZ = 0;
		}
		
		if (!(rotationZ <= 30) && !(rotationZ > 180))
		{
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			rotationZ = 30;
		}
		
		if (!(rotationZ <= 180) && !(rotationZ >= 330))
		{
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			rotationZ = 330;
		}
		
		if (!(rotationZ <= 360))
		{
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			rotationZ = 360;
		}
		
		// The angles are written back on every call, even when nothing was clamped, with x set
		// before z.
		Vector3 angles;
		angles = transform.eulerAngles;
		angles.x = rotationX;
		transform.eulerAngles = angles;
		
		angles = transform.eulerAngles;
		angles.z = rotationZ;
		transform.eulerAngles = angles;
	}
}
