/*
 * Awake copies the inspector values into statics that can be read without an instance.
 */
using UnityEngine;

public class Game_Information : MonoBehaviour {

	public string miniOrReal = "Mini";
	public int version = 1;
	static public int gameVersion;
	static public string gameType;

	void Awake () {
		gameType = miniOrReal;
		gameVersion = version;
	}

}
