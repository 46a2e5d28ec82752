using UnityEngine;
[System.Serializable]
public class FirePointKeepZero : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		int newyroy = 0;
		Vector3 angles = transform.localEulerAngles;
		angles.y = newyroy;
		transform.localEulerAngles = angles;
	}
}
