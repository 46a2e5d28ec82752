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
		Vector3 vecotrA1 = leftPoint.eulerAngles;
		vecotrA1.x = num0;
		leftPoint.eulerAngles = vecotrA1;
		
		int num1 = 0;
		Vector3 vecotrB1 = leftPoint.localEulerAngles;
		vecotrB1.y = num1;
		leftPoint.localEulerAngles = vecotrB1;
		
		int num2 = 0;
		Vector3 vecotrC1 = leftPoint.localEulerAngles;
		vecotrC1.z = num2;
		leftPoint.localEulerAngles = vecotrC1;
		
		
		int num3 = -35;
		Vector3 vecotrA2 = rightPoint.eulerAngles;
		vecotrA2.x = num3;
		rightPoint.eulerAngles = vecotrA2;
		
		int num4 = 0;
		Vector3 vecotrB2 = rightPoint.localEulerAngles;
		vecotrB2.y = num4;
		rightPoint.localEulerAngles = vecotrB2;
		
		int num5 = 0;
		Vector3 vecotrC2 = rightPoint.localEulerAngles;
		vecotrC2.z = num5;
		rightPoint.localEulerAngles = vecotrC2;
	}
}
