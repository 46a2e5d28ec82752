/*
 * On Start, puts the collider object of team "B" tanks on layer 10; other teams keep theirs.
 */
using UnityEngine;

public class ChangeLayer : MonoBehaviour {

	public AITankProperty AItankProperty;
	public GameObject AItankCollider;
	// Use this for initialization

	public void Start () {
		if(AItankProperty.team == "B")
			AItankCollider.layer = 10;
	}
}
