/*
 * Spins the object 0.4 degrees around its Y axis every frame.
 */
using UnityEngine;

[System.Serializable]
public class TowerglowLightRotate : MonoBehaviour 
{
	void Update () 
	{
		transform.Rotate(0, 0.4f, 0);
	}
}
