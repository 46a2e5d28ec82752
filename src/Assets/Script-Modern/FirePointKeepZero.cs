/*
 * Clears the local Y rotation once at start, keeping X and Z.
 */
using UnityEngine;
[System.Serializable]
public class FirePointKeepZero : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		Vector3 angles = transform.localEulerAngles;
		angles.y = 0;
		transform.localEulerAngles = angles;
	}
}
