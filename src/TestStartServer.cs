/*
 * When @bool is raised, Update clears it and starts a server for 3 connections on
 * Network_Information's port.
 */
using UnityEngine;

[System.Serializable]
public class TestStartServer : MonoBehaviour {
	
	public bool							@bool;
	
	public virtual void Update () {
		
		if ( @bool ) {
			@bool							= false;
			Network.InitializeServer( 3, Network_Information.GetConnectPort() );
		}
	}
}
