/*
 * Two coroutines use WWW requests: CheckUpdate fetches a version string that GetNewVersion returns
 * once a check succeeds, and Typeis posts a type value as the form field uploadType. Both must be
 * started as coroutines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TestAddTypeNum : MonoBehaviour {
	
	private string	URL		= "http://game-server.example:999/addTypeNum.php";
	private string	URLupdate	= "http://game-server.example:999/checkUpdate.php";
	private bool	checkUpdateFinish;
	private string	newVersion;
	public virtual IEnumerator CheckUpdate () {
		
		// Cleared first so GetNewVersion returns null while a check is running or after it fails.
		checkUpdateFinish						= false;
		
		WWW wUpdate								= new WWW(URLupdate);
		
		yield return wUpdate;
		
		if(wUpdate.error != null)	{
		}			
		else {
			
			newVersion							= wUpdate.data;
			
			checkUpdateFinish					= true;
		}
		
		wUpdate.Dispose();
	}
	
	public virtual string GetNewVersion () {
		
		if ( checkUpdateFinish ) {
			return newVersion;
		}
		
		else {
			return null;
		}
	}

	
	public virtual IEnumerator Typeis ( string type ) {

		WWWForm form							= new WWWForm();

		form.AddField( "uploadType", type );
		
		WWW w									= new WWW( URL, form );
		
		yield return w;
		
		if(w.error != null)	{
		}			
		
		w.Dispose();
	}
}
