/*
 * Holds the current stage numbers as statics, and each reward method returns 100 per level, so
 * level 3 gives 300.
 */
using UnityEngine;

public class LocalSceneLevel_Information : MonoBehaviour {

	static public int lvNum = 1;
	static public int realTankLvNum = 1;

	static public bool is_PlayNewYork;

	static public int SceneLevelExp ()
	{
		return (lvNum * 100);
	}
	
	static public int SceneLevelScore ()
	{
		return (lvNum * 100);
	}

	static public int RealSceneLevelExp ()
	{
		return (realTankLvNum * 100);
	}
	
	static public int RealSceneLevelScore ()
	{
		return (realTankLvNum * 100);
	}
}
