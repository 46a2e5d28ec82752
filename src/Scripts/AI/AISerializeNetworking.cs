/*
 * The server writes this object's position at each network serialization; clients store it in
 * targetPos and, from 0.2 s after Start, close 10% of the remaining gap every LateUpdate.
 */
using System;
using UnityEngine;

[Serializable]
public class AISerializeNetworking : MonoBehaviour {
	public Vector3 targetPos;
	public float time;
	public Vector3 sendPos;
	public Vector3 nowPos;
	
	public virtual void Start()
	{
		time = Time.time;
	}
	
	public virtual void LateUpdate()
	{
		if(Time.time-time > 0.2f)
		{
			if (Network.isClient)
			{
			    transform.position = Vector3.Lerp(transform.position, targetPos, 0.1f);
			}
		}
	}
	
	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info){
		if(stream.isWriting)
		{
			sendPos = transform.position;
		    stream.Serialize(ref sendPos);
		}
		else
		{
			stream.Serialize(ref nowPos);  
		    targetPos = nowPos;	
		}
	}
}
