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
		int num0 = -35;
		Vector3 leftAngles = leftPoint.eulerAngles;
		leftAngles.x = num0;
		leftPoint.eulerAngles = leftAngles;
		
		int num1 = 0;
		Vector3 leftLocalAnglesY = leftPoint.localEulerAngles;
		leftLocalAnglesY.y = num1;
		leftPoint.localEulerAngles = leftLocalAnglesY;
		
		int num2 = 0;
		Vector3 leftLocalAnglesZ = leftPoint.localEulerAngles;
		leftLocalAnglesZ.z = num2;
		leftPoint.localEulerAngles = leftLocalAnglesZ;
		
		
		int num3 = -35;
		Vector3 rightAngles = rightPoint.eulerAngles;
		rightAngles.x = num3;
		rightPoint.eulerAngles = rightAngles;
		
		int num4 = 0;
		Vector3 rightLocalAnglesY = rightPoint.localEulerAngles;
		rightLocalAnglesY.y = num4;
		rightPoint.localEulerAngles = rightLocalAnglesY;
		
		int num5 = 0;
		Vector3 rightLocalAnglesZ = rightPoint.localEulerAngles;
		rightLocalAnglesZ.z = num5;
		rightPoint.localEulerAngles = rightLocalAnglesZ;
	}
}
