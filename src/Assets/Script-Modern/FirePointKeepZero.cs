using UnityEngine;
[System.Serializable]
public class FirePointKeepZero : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		int newyroy = 0;
		Vector3 newroy = transform.localEulerAngles;
		newroy.y = newyroy;
		transform.localEulerAngles = newroy;
	}
}
