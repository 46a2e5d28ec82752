/*
 * Sends this object's position to other peers from the non-client side whenever it has moved at
 * least 0.2 units, and applies positions it receives.
 */
using UnityEngine;

[System.Serializable]
public class AINetworkControl : MonoBehaviour
{
	private Vector3 lastPosition;

	public virtual void Awake ()
	{
		if(Network.isClient)
			enabled = false;
	}
	public virtual void LateUpdate ()
	{
		if(Network.isClient)
			enabled = false;
		
		if(Vector3.Distance(transform.position, lastPosition) >= 0.2f)
		{
			lastPosition = transform.position;
			networkView.RPC ("SetPosition", RPCMode.Others, transform.position);
		}
	}

	[RPC]
	public virtual void SetPosition (Vector3 newPos)
	{
		transform.position = newPos;
	}
}
