/*
 * Caches the player's saved profile in static fields and copies each change to PlayerPrefs. GetAll
 * must run first to fill the cache; until then the getters return the field defaults. Score,
 * level, experience and tank ownership are read as strings passed through DataEncryption, while
 * stage progress, music and turret speed are kept as plain numbers. Experience drives level:
 * SetExperience adds to the running total and works out the level on a ladder capped at 84000. The
 * old* copies let a caller replay a gain in small steps.
 */
using UnityEngine;

public class Player_Information : MonoBehaviour 
{	

	///	<summary>
	/// PlayerName PlayerScore PlayerLevel PlayerExperience Is_OwnTank01 Is_OwnTank02 PassSceneLevel RealPassSceneLevel MenuBGM(PS. no clean)
	///	</summary>
	[System.NonSerialized]
	private static string playerName ;
	[System.NonSerialized]
	private static int score ;
	[System.NonSerialized]
	private static int level ;
	[System.NonSerialized]
	private static int oldlevel ;
	[System.NonSerialized]
	private static int experience ;
	[System.NonSerialized]
	private static int oldexperience ;
	[System.NonSerialized]
	private static int is_ownTank01 ;	// 1 is GT_LindWorm , 2 is Zero 
	/// <summary>
	/// Ownership flags use 0 for owned, as CheckOwnTank tests. Tanks 2 to 7 start at 1, so they
	/// count as not owned until GetAll loads the saved values.
	/// </summary>
	[System.NonSerialized]
	private static int is_ownTank02 = 1;
	[System.NonSerialized]
	private static int is_ownTank03 = 1;
	[System.NonSerialized]
	private static int is_ownTank04 = 1;
	[System.NonSerialized]
	private static int is_ownTank05 = 1;
	[System.NonSerialized]
	private static int is_ownTank06 = 1;
	[System.NonSerialized]
	private static int is_ownTank07 = 1;
	[System.NonSerialized]
	private static int passSceneLevel ;
	[System.NonSerialized]
	private static int realPassSceneLevel ;
	[System.NonSerialized]
	private static int menuBGM ;
	[System.NonSerialized]
	private static float turretRotationSpeed;
	

	/// <summary>
	/// Loads every cached field from PlayerPrefs, and missing keys fall back to the defaults given.
	/// On a fresh install this means a name of "null", a rotation speed of 1 and stage progress of
	/// 0.
	/// </summary>
	public static void GetAll ()
	{
		playerName = PlayerPrefs.GetString ("PlayerName", "null");
		score = DataEncryption.InfoDecodeScore (PlayerPrefs.GetString ("Score", "bf"));
		level = DataEncryption.InfoDecodeLevel (PlayerPrefs.GetString ("Level", "bf"));
		experience = DataEncryption.InfoDecodeExp (PlayerPrefs.GetString ("Experience", "bf")) ;
		is_ownTank01 = DataEncryption.InfoDecodeT1 (PlayerPrefs.GetString ("is_ownTank01", "c9"));	//	c9 = 1
		is_ownTank02 = DataEncryption.InfoDecodeT2 (PlayerPrefs.GetString ("is_ownTank02", "ea"));	//	ea = 1


		// Tanks 3 to 7 share one decoder and one default value.
		is_ownTank03 = DataEncryption.InfoDecodeOther (PlayerPrefs.GetString ("is_ownTank03", "be"));	//	be = 1
		is_ownTank04 = DataEncryption.InfoDecodeOther (PlayerPrefs.GetString ("is_ownTank04", "be"));
		is_ownTank05 = DataEncryption.InfoDecodeOther (PlayerPrefs.GetString ("is_ownTank05", "be"));
		is_ownTank06 = DataEncryption.InfoDecodeOther (PlayerPrefs.GetString ("is_ownTank06", "be"));
		is_ownTank07 = DataEncryption.InfoDecodeOther (PlayerPrefs.GetString ("is_ownTank07", "be"));

		passSceneLevel = PlayerPrefs.GetInt ("PassSceneLevel", 0) ;
		realPassSceneLevel = PlayerPrefs.GetInt ("RealPassSceneLevel", 0) ;
		menuBGM = PlayerPrefs.GetInt ("MenuBGM", 1) ;
		turretRotationSpeed = PlayerPrefs.GetFloat ("RotationSpeed", 1.0f);
	}

	/// <summary>
	/// Saves new encoded values for tanks 3 to 7 and sets their cache to 0 directly. CheckOwnTank
	/// reads 0 as owned, so the tanks count as owned at once without another GetAll.
	/// </summary>
	public static void UnlockAllTank ()
	{
		PlayerPrefs.SetString ("is_ownTank03", "gH");	//	Sakura
		PlayerPrefs.SetString ("is_ownTank04", "gH");	//	X-Bow
		PlayerPrefs.SetString ("is_ownTank05", "gH");	//	Spurt
		PlayerPrefs.SetString ("is_ownTank06", "gH");	//	Iron-M
		PlayerPrefs.SetString ("is_ownTank07", "gH");	//	Elephant.Hunt

		is_ownTank03 = 0 ;
		is_ownTank04 = 0 ;
		is_ownTank05 = 0 ;
		is_ownTank06 = 0 ;
		is_ownTank07 = 0 ;
	}

	/// <summary>
	/// Adds 84000 instead of setting it, so any total reaches the cap. For example, 500 + 84000 =
	/// 84500, which SetExperience clamps to 84000 at level 30.
	/// </summary>
	public static void UnlockLv ()
	{
		SetExperience (84000);
	}

	/// <summary>
	/// Wipes every saved key, but the static cache keeps its values until GetAll runs again.
	/// </summary>
	public static void CleanAll ()
	{		
		PlayerPrefs.DeleteAll ();
	}

	public static void PrintAll ()
	{
	}

	public static string GetPlayerName ()
	{	
		return playerName ;
	}
	
	/// <summary>
	/// BatterScore sends this name to peers and credits kills by matching it.
	/// </summary>
	public static void SetPlayerName (string name)
	{	
		playerName = name ;
		PlayerPrefs.SetString ("PlayerName", name);
	}

	public static int GetLevel ()
	{	return level ;	}
	
	/// <summary>
	/// Sets and saves the encoded level. Calling it outside SetExperience can leave the level out
	/// of step with the experience total.
	/// </summary>
	public static void SetLevel (int lev)
	{	
		level = lev; 
		PlayerPrefs.SetString ("Level", DataEncryption.InfoEncryptionLevel(level));
	}

	public static int GetOldLevel ()
	{	return oldlevel;	}
	
	/// <summary>
	/// A snapshot taken before SetExperience lets AddOldExperience start from the level before the
	/// gain.
	/// </summary>
	public static void SetOldLevel ()
	{	oldlevel = level ;	}

	public static float GetExperience ()
	{	return experience ;	}
	
	/// <summary>
	/// Adds exp to the total, works out the level from the new total and saves both. Level 1 covers
	/// 1 to 999, level 2 covers 1000 to 2999, and after that each level spans 3000. For example,
	/// 2500 + 1000 = 3500 gives level 3. A total of 0 gives level 0. A negative total matches no
	/// branch, so the level stays as it was while experience is still saved.
	/// </summary>
	public static void SetExperience (int exp)
	{
		experience = experience + exp;
		if (experience == 0)
			SetLevel (0);
		else if(experience > 0 && experience < 1000)
			SetLevel (1);
		else if(experience >= 1000 && experience < 3000)
			SetLevel (2);
		else if(experience >= 3000 && experience < 6000)
			SetLevel (3);
		else if(experience >= 6000 && experience < 9000)
			SetLevel (4);
		else if(experience >= 9000 && experience < 12000)
			SetLevel (5);
		else if(experience >= 12000 && experience < 15000)
			SetLevel (6);
		else if(experience >= 15000 && experience < 18000)
			SetLevel (7);
		else if(experience >= 18000 && experience < 21000)
			SetLevel (8);
		else if(experience >= 21000 && experience < 24000)
			SetLevel (9);
		else if(experience >= 24000 && experience < 27000)
			SetLevel (10);
		else if(experience >= 27000 && experience < 30000)
			SetLevel (11);
		else if(experience >= 30000 && experience < 33000)
			SetLevel (12);
		else if(experience >= 33000 && experience < 36000)
			SetLevel (13);
		else if(experience >= 36000 && experience < 39000)
			SetLevel (14);
		else if(experience >= 39000 && experience < 42000)
			SetLevel (15);
		else if(experience >= 42000 && experience < 45000)
			SetLevel (16);
		else if(experience >= 45000 && experience < 48000)
			SetLevel (17);
		else if(experience >= 48000 && experience < 51000)
			SetLevel (18);
		else if(experience >= 51000 && experience < 54000)
			SetLevel (19);
		else if(experience >= 54000 && experience < 57000)
			SetLevel (20);
		else if(experience >= 57000 && experience < 60000)
			SetLevel (21);
		else if(experience >= 60000 && experience < 63000)
			SetLevel (22);
		else if(experience >= 63000 && experience < 66000)
			SetLevel (23);
		else if(experience >= 66000 && experience < 69000)
			SetLevel (24);
		else if(experience >= 69000 && experience < 72000)
			SetLevel (25);
		else if(experience >= 72000 && experience < 75000)
			SetLevel (26);
		else if(experience >= 75000 && experience < 78000)
			SetLevel (27);
		else if(experience >= 78000 && experience < 81000)
			SetLevel (28);
		else if(experience >= 81000 && experience < 84000)
			SetLevel (29);

		else if(experience >= 84000)			// LV 30 => 84000
		{
			// The clamp keeps the stored total at the cap, so experience past 84000 is thrown
			// away.
			SetLevel (30);
			experience = 84000 ;
		}
		PlayerPrefs.SetString("Experience", DataEncryption.InfoEncryptionExp (experience));
	}

	public static int GetOldExperience ()
	{	return oldexperience ;	}
	
	public static void SetOldExperience ()
	{	oldexperience = experience ;	}

	/// <summary>
	/// Moves the snapshot up 2 points per call and works out oldlevel with the same ladder as
	/// SetExperience, then returns the new value. For example, from 2996 the first call gives 2998
	/// at level 2 and the second gives 3000 at level 3. Nothing here stops at the current
	/// experience; the only limit is the 84000 cap.
	/// </summary>
	public static int AddOldExperience ()
	{
		oldexperience += 2;
		if (oldexperience == 0)
			oldlevel = 0;
		else if(oldexperience > 0 && oldexperience < 1000)
			oldlevel = 1;
		else if(oldexperience >= 1000 && oldexperience < 3000)
			oldlevel = 2;
		else if(oldexperience >= 3000 && oldexperience < 6000)
			oldlevel = 3;
		else if(oldexperience >= 6000 && oldexperience < 9000)
			oldlevel = 4;
		else if(oldexperience >= 9000 && oldexperience < 12000)
			oldlevel = 5;
		else if(oldexperience >= 12000 && oldexperience < 15000)
			oldlevel = 6;
		else if(oldexperience >= 15000 && oldexperience < 18000)
			oldlevel = 7;
		else if(oldexperience >= 18000 && oldexperience < 21000)
			oldlevel = 8;
		else if(oldexperience >= 21000 && oldexperience < 24000)
			oldlevel = 9;
		else if(oldexperience >= 24000 && oldexperience < 27000)
			oldlevel = 10;
		else if(oldexperience >= 27000 && oldexperience < 30000)
			oldlevel = 11;
		else if(oldexperience >= 30000 && oldexperience < 33000)
			oldlevel = 12;
		else if(oldexperience >= 33000 && oldexperience < 36000)
			oldlevel = 13;
		else if(oldexperience >= 36000 && oldexperience < 39000)
			oldlevel = 14;
		else if(oldexperience >= 39000 && oldexperience < 42000)
			oldlevel = 15;
		else if(oldexperience >= 42000 && oldexperience < 45000)
			oldlevel = 16;
		else if(oldexperience >= 45000 && oldexperience < 48000)
			oldlevel = 17;
		else if(oldexperience >= 48000 && oldexperience < 51000)
			oldlevel = 18;
		else if(oldexperience >= 51000 && oldexperience < 54000)
			oldlevel = 19;
		else if(oldexperience >= 54000 && oldexperience < 57000)
			oldlevel = 20;
		else if(oldexperience >= 57000 && oldexperience < 60000)
			oldlevel = 21;
		else if(oldexperience >= 60000 && oldexperience < 63000)
			oldlevel = 22;
		else if(oldexperience >= 63000 && oldexperience < 66000)
			oldlevel = 23;
		else if(oldexperience >= 66000 && oldexperience < 69000)
			oldlevel = 24;
		else if(oldexperience >= 69000 && oldexperience < 72000)
			oldlevel = 25;
		else if(oldexperience >= 72000 && oldexperience < 75000)
			oldlevel = 26;
		else if(oldexperience >= 75000 && oldexperience < 78000)
			oldlevel = 27;
		else if(oldexperience >= 78000 && oldexperience < 81000)
			oldlevel = 28;
		else if(oldexperience >= 81000 && oldexperience < 84000)
			oldlevel = 29;
		else if(oldexperience >= 84000)			// LV 30 => 84000
		{
			oldlevel = 30;
			oldexperience = 84000 ;
		}
		return oldexperience;
	}

	public static int GetScore ()
	{	return score ;	}

	/// <summary>
	/// Adds sc to the running score instead of replacing it, so a negative sc lowers the score.
	/// </summary>
	public static void SetScore (int sc)
	{	
		score = score + sc;
		PlayerPrefs.SetString ("Score", DataEncryption.InfoEncryptionScore (score));
	}

	/// <summary>
	/// Returns the total experience at which level lv ends, which is the lower bound of the next
	/// level in SetExperience. Levels 29 and 30 both return the 84000 cap, and any other lv,
	/// including 0, returns 0.
	/// </summary>
	public static float GetUpLevelNeedExp (int lv)
	{
		switch(lv)
		{
		case 1:		return 1000;	// LV 1 => 1000
		case 2:		return 3000;	// LV 2 => 3000
		case 3:		return 6000;
		case 4:		return 9000;
		case 5:		return 12000;
		case 6:		return 15000;
		case 7:		return 18000;
		case 8:		return 21000;
		case 9:		return 24000;
		case 10:	return 27000;
		case 11:	return 30000;
		case 12:	return 33000;
		case 13:	return 36000;
		case 14:	return 39000;
		case 15:	return 42000;
		case 16:	return 45000;
		case 17:	return 48000;
		case 18:	return 51000;
		case 19:	return 54000;
		case 20:	return 57000;
		case 21:	return 60000;
		case 22:	return 63000;
		case 23:	return 66000;
		case 24:	return 69000;
		case 25:	return 72000;
		case 26:	return 75000;
		case 27:	return 78000;
		case 28:	return 81000;
		case 29:	return 84000;
		case 30:	return 84000;	// LV 30 => 84000
		}
		return 0;
	}

	/// <summary>
	/// Same table, used with the oldlevel snapshot.
	/// </summary>
	public static float GetOldUpLevelNeedExp (int olv)
	{
		switch(olv)
		{
		case 1:		return 1000;	// LV 1 => 1000
		case 2:		return 3000;	// LV 2 => 3000
		case 3:		return 6000;
		case 4:		return 9000;
		case 5:		return 12000;
		case 6:		return 15000;
		case 7:		return 18000;
		case 8:		return 21000;
		case 9:		return 24000;
		case 10:	return 27000;
		case 11:	return 30000;
		case 12:	return 33000;
		case 13:	return 36000;
		case 14:	return 39000;
		case 15:	return 42000;
		case 16:	return 45000;
		case 17:	return 48000;
		case 18:	return 51000;
		case 19:	return 54000;
		case 20:	return 57000;
		case 21:	return 60000;
		case 22:	return 63000;
		case 23:	return 66000;
		case 24:	return 69000;
		case 25:	return 72000;
		case 26:	return 75000;
		case 27:	return 78000;
		case 28:	return 81000;
		case 29:	return 84000;
		case 30:	return 84000;	// LV 30 => 84000
		}
		return 0;
	}

	/// <summary>
	/// Reports whether tank tanknum is owned, where a cached 0 means owned. Numbers outside 1 to 7
	/// return false.
	/// </summary>
	public static bool CheckOwnTank (int tanknum)
	{	
		switch (tanknum)
		{
		case 1:
			return is_ownTank01 == 0 ? true : false ;
		case 2 :
			// Once level 30 is reached, the first check of tank 2 unlocks it, updating both the
			// cache and PlayerPrefs.
			if(is_ownTank02 == 1 && level == 30)
			{
				PlayerPrefs.SetInt ("is_ownTank02", 0);
				is_ownTank02 = 0 ;
			}
			return is_ownTank02 == 0 ? true : false ;
		case 3 :
			return is_ownTank03 == 0 ? true : false ;
		case 4 :
			return is_ownTank04 == 0 ? true : false ;
		case 5 :
			return is_ownTank05 == 0 ? true : false ;
		case 6 :
			return is_ownTank06 == 0 ? true : false ;
		case 7 :
			return is_ownTank07 == 0 ? true : false ;
		default:
			break;
		}
		return false;
	}

	public static int GetPassSceneLevel ()
	{	return passSceneLevel;	}
	
	/// <summary>
	/// Overwrites instead of adding, so passing a lower value moves progress back.
	/// </summary>
	public static void SetPassSceneLevel (int passLv)
	{
		passSceneLevel = passLv;
		PlayerPrefs.SetInt ("PassSceneLevel", passLv);
	}

	public static int GetRealPassSceneLevel ()
	{	return realPassSceneLevel;	}
	
	public static void SetRealPassSceneLevel (int passLv)
	{
		realPassSceneLevel = passLv;
		PlayerPrefs.SetInt ("RealPassSceneLevel", passLv);
	}

	public static int GetMenuBGM ()
	{	return menuBGM;	}
	
	public static void SetMenuBGM (int i)
	{
		menuBGM = i;
		PlayerPrefs.SetInt ("MenuBGM", menuBGM);
	}
	
	public static float GetTurretRotationSpeed ()
	{	return turretRotationSpeed;	}
	
	public static void SetTurretRotationSpeed (float f)
	{
		turretRotationSpeed = f;
		PlayerPrefs.SetFloat ("RotationSpeed", turretRotationSpeed);
	}
}
