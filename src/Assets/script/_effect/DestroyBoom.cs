using UnityEngine;

public class DestroyBoom : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		// The effect object removes itself 2 s after it starts.
		Invoke ("DesBoom",2);
	}
	
	public void DesBoom(){
		Destroy (gameObject);
	}
}
