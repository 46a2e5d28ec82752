/*
 * On the server, clears a big AI tank's enemy when that object leaves this trigger, and tells the
 * clients to clear it too.
 */
using UnityEngine;

public class CheckEnemyOut : MonoBehaviour {

	public AIBigTankProperty AIbigTankProperty;
	
	public void OnTriggerExit (Collider other) {
		if(Network.isServer){
			if(other.gameObject == AIbigTankProperty.enemy){
				AIbigTankProperty.enemy = null;
				AIbigTankProperty.networkView.RPC("ClearEnemy", RPCMode.Others);
			}
		}
	}
}
