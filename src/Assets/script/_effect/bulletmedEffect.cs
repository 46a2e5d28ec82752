/*
 * Destroys this effect object 0.05 seconds after Awake, leaving only a brief flash.
 */
using UnityEngine;


public class bulletmedEffect : MonoBehaviour {

	public void Awake() {
		Invoke("DesBulletEffect", 0.05f);
	}

	public void DesBulletEffect () {
		Destroy(gameObject);
	}
}
