/*
 * Shows the single-player end screen for slot one, awards scene-clear rewards, and then runs the
 * same experience-bar animation as the online scoreboard. Start picks the win or lose banner and
 * fills the labels. On an "A" win it grants experience and score only when the scene number is
 * above the recorded passed level, and the is_PlayNewYork scenes keep their own pass counter.
 * PlayerPrefs is then saved.
 */
using UnityEngine;

[System.Serializable]
public class ScoreLocal : MonoBehaviour
{
	public BatterScore batterScore;
	public exSpriteFont player01_name;
	public exSpriteFont player01_killplayer;
	public exSpriteFont player01_killtank;
	public exSpriteFont player01_death;
	public exSpriteFont player01_exp;
	
	public GameObject win;
	public GameObject lose;
	
	public GameObject player01;
	
	public exSpriteFont playerLevel;
	public exSpriteFont playerExp;
	public Transform expLeft;//左邊經驗條
	float X_size;
	int oldLv;
	
	public AudioSource winSound;
	public AudioSource levelUpSound;
	public AudioSource failureSound;
	public AudioSource disconnectSound;
	public AudioSource ScoringSound;
	
	public void Start()
	{		
		X_size=expLeft.localScale.x;

		
		batterScore=GameObject.Find("NetWork").GetComponent<BatterScore>();
		
		// Unlike the online scoreboard, there is no disconnect case here.
		if((batterScore.whoTeamWin)==(batterScore.localPlayerTeam))
		{
			win.active=true;
			winSound.Play();
		}
		else
		{
			lose.active=true;
			failureSound.Play();
		}
		
		oldLv=Player_Information.GetOldLevel();
		
		player01_name.text=batterScore.player01_name;
		
		player01_killplayer.text=(batterScore.player01_killplayer)+(string.Empty);
		
		player01_killtank.text=(batterScore.player01_killtank)+(string.Empty);
		
		player01_death.text=(batterScore.player01_death)+(string.Empty);

		// The reward tests whoTeamWin against "A" directly, while the banner above compares it
		// with localPlayerTeam.
		if(batterScore.whoTeamWin=="A")//我方獲勝
		{
			if(LocalSceneLevel_Information.is_PlayNewYork)
			{
				// With 3 recorded and realTankLvNum 4, experience and score are added and 4 is
				// recorded, so a later replay of scene 4 shows "+0".
				if(Player_Information.GetRealPassSceneLevel()<LocalSceneLevel_Information.realTankLvNum)
				{
					player01_exp.text="+"+LocalSceneLevel_Information.RealSceneLevelExp();
					Player_Information.SetExperience(LocalSceneLevel_Information.RealSceneLevelExp());
					Player_Information.SetScore(LocalSceneLevel_Information.RealSceneLevelScore());

					Player_Information.SetRealPassSceneLevel(LocalSceneLevel_Information.realTankLvNum);
				}	
				else
					player01_exp.text="+0";		
			}
			else
			{
				// The same rule, using the ordinary pass counter and lvNum.
				if(Player_Information.GetPassSceneLevel()<LocalSceneLevel_Information.lvNum)
				{
					player01_exp.text="+"+LocalSceneLevel_Information.SceneLevelExp();
					Player_Information.SetExperience(LocalSceneLevel_Information.SceneLevelExp());
					Player_Information.SetScore(LocalSceneLevel_Information.SceneLevelScore());

					Player_Information.SetPassSceneLevel(LocalSceneLevel_Information.lvNum);
				}
				else
					player01_exp.text="+0";
			}
		}
		else if(batterScore.whoTeamWin=="B")//我方失敗
		{
			// Any whoTeamWin other than "A" or "B" leaves this label unchanged.
			player01_exp.text="+0";
		}
				
		PlayerPrefs.Save();		
		
	}	
	
	public void Update()
	{
		playerLevel.text="l"+Player_Information.GetOldLevel();
		
		//等級不一樣，放音效
		if(oldLv!=Player_Information.GetOldLevel())
		{
			oldLv=Player_Information.GetOldLevel();
			
			levelUpSound.Play();
		}
				

		// The level-30 cap and the experience animation work as in the online scoreboard.
		if(Player_Information.GetOldLevel()==30)
			playerExp.text="max";
		else
			playerExp.text=(Player_Information.GetOldExperience()-Player_Information.GetOldUpLevelNeedExp(Player_Information.GetOldLevel()-1))+string.Empty;
			
		
		if(Player_Information.GetOldLevel()!=30)
		{
			if(Player_Information.GetOldExperience()<Player_Information.GetExperience())
			{
				Player_Information.AddOldExperience();

				if(!ScoringSound.isPlaying)
					ScoringSound.Play();
			}
			else
				ScoringSound.Stop();				
			
			float expScaleX=(Player_Information.GetOldExperience()-Player_Information.GetOldUpLevelNeedExp(Player_Information.GetOldLevel()-1))/(Player_Information.GetOldUpLevelNeedExp(Player_Information.GetOldLevel())-Player_Information.GetOldUpLevelNeedExp(Player_Information.GetOldLevel()-1))*X_size;
			
			Vector3 LeftLocalScale=expLeft.localScale;
			LeftLocalScale.x=expScaleX;
			expLeft.localScale=LeftLocalScale;
		}
	}	
}
