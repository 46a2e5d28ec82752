using UnityEngine;

public class DestroyBoom : MonoBehaviour {
	public DestroyBoom(){
	}

	// Use this for initialization
	public void Start () {
		Invoke ("DesBoom",2);
	}
	
	public void DesBoom(){
		Destroy (gameObject);
	}
}
