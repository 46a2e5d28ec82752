/*
 * Fills the online end-of-match scoreboard from the BatterScore component on the "NetWork" object,
 * then animates the player's experience bar. Start chooses the win, lose or disconnect banner,
 * orders the two team frames, hides empty player slots and copies names and counts into the
 * labels. Update moves the stored old experience toward the current experience by one
 * AddOldExperience call per frame, plays a sound when the old level changes, and stops the
 * animation at level 30.
 */
using UnityEngine;

[System.Serializable]
public class Score : MonoBehaviour
{
	public BatterScore batterScore;
	
	public exSpriteFont player01_name;
	public exSpriteFont player02_name;
	public exSpriteFont player03_name;
	public exSpriteFont player04_name;

	public exSpriteFont player01_killplayer;
	public exSpriteFont player02_killplayer;
	public exSpriteFont player03_killplayer;
	public exSpriteFont player04_killplayer;

	public exSpriteFont player01_killtank;
	public exSpriteFont player02_killtank;
	public exSpriteFont player03_killtank;
	public exSpriteFont player04_killtank;

	public exSpriteFont player01_death;
	public exSpriteFont player02_death;
	public exSpriteFont player03_death;
	public exSpriteFont player04_death;
	
	public exSpriteFont player01_score;
	public exSpriteFont player02_score;
	public exSpriteFont player03_score;
	public exSpriteFont player04_score;
	
	public GameObject win;
	public GameObject lose;
	
	public GameObject disconnect;
	
	public GameObject player01;
	public GameObject player02;
	public GameObject player03;
	public GameObject player04;

	public Transform teamAFrame;
	public Transform teamBFrame;

	public exSpriteFont playerLevel;
	public exSpriteFont playerExp;
	public Transform expLeft;//左邊經驗條
	
	float X_size;

	public exSpriteBorder winloseSize;
	
	int oldLv;
	
	public AudioSource winSound;
	public AudioSource levelUpSound;
	public AudioSource failureSound;
	public AudioSource disconnectSound;
	public AudioSource ScoringSound;

	public void Start()
	{
		AdMobAndroid.hideBanner(false);
		// The bar's full-width x scale, read before Update starts rescaling the bar.
		X_size=expLeft.localScale.x;
		
		batterScore=GameObject.Find("NetWork").GetComponent<BatterScore>();
		
		// "Disconnect" in whoTeamWin comes before the win or lose check and widens the banner to
		// 850.
		if(batterScore.whoTeamWin=="Disconnect")
		{
			winloseSize.width=850;
			disconnect.active=true;
			disconnectSound.Play();
		}
		else
		{	if((batterScore.whoTeamWin)==(batterScore.localPlayerTeam))
			{
				win.active=true;
				winSound.Play();
			}
			else
			{
				// Any whoTeamWin that differs from the local team, including an empty value, shows
				// the lose banner.
				lose.active=true;
				failureSound.Play();
			}
		
		}

		oldLv=Player_Information.GetOldLevel();
		
		// The local player's team frame goes to y=2.93 and the other frame to about -0.57; a team
		// other than "A" or "B" leaves both frames where they are.
		if(batterScore.localPlayerTeam=="A"){
			
			Vector3 teamAPos;
			
			teamAPos=teamAFrame.localPosition;
			teamAPos.y=2.93f;
			teamAFrame.localPosition=teamAPos;
			
			Vector3 teamBPos;
			
			teamBPos=teamBFrame.localPosition;
			teamBPos.y=-0.5738632f;
			teamBFrame.localPosition=teamBPos;
		}
		
		else if(batterScore.localPlayerTeam=="B"){
			
			
			Vector3 teamAPos;
			
			teamAPos=teamAFrame.localPosition;
			teamAPos.y=-0.5738632f;
			teamAFrame.localPosition=teamAPos;
			
			Vector3 teamBPos;
			
			teamBPos=teamBFrame.localPosition;
			teamBPos.y=2.93f;
			teamBFrame.localPosition=teamBPos;
		}

		// A null or empty name hides the slot; GetComponentsInChildren includes player01 itself,
		// so the whole slot is deactivated.
		if((batterScore.player01_name==(string.Empty))||(batterScore.player01_name==(null)))
		{
			Transform[] children=player01.GetComponentsInChildren<Transform>();
            foreach(Transform child in children)
            {
            	child.gameObject.active=false;
            }
		}

		if((batterScore.player02_name==(string.Empty))||(batterScore.player02_name==(null)))
		{
			Transform[] children=player02.GetComponentsInChildren<Transform>();
            foreach(Transform child in children)
            {
            	child.gameObject.active=false;
            }
		}

		if((batterScore.player03_name==(string.Empty))||(batterScore.player03_name==(null)))
		{
			Transform[] children=player03.GetComponentsInChildren<Transform>();
            foreach(Transform child in children)
            {
            	child.gameObject.active=false;
            }
		}

		if((batterScore.player04_name==(string.Empty))||(batterScore.player04_name==(null)))
		{
			Transform[] children=player04.GetComponentsInChildren<Transform>();
            foreach(Transform child in children)
            {
            	child.gameObject.active=false;
            }
		}
		
		// Name labels are still set for slots that were hidden.
		player01_name.text=batterScore.player01_name;
		player02_name.text=batterScore.player02_name;
		player03_name.text=batterScore.player03_name;
		player04_name.text=batterScore.player04_name;
		
		// Appending string.Empty turns each count into its text, so 3 becomes "3".
		player01_killplayer.text=(batterScore.player01_killplayer+string.Empty);
		player02_killplayer.text=(batterScore.player02_killplayer)+(string.Empty);
		player03_killplayer.text=(batterScore.player03_killplayer)+(string.Empty);
		player04_killplayer.text=(batterScore.player04_killplayer)+(string.Empty);
		
		player01_killtank.text=(batterScore.player01_killtank)+(string.Empty);
		player02_killtank.text=(batterScore.player02_killtank)+(string.Empty);
		player03_killtank.text=(batterScore.player03_killtank)+(string.Empty);
		player04_killtank.text=(batterScore.player04_killtank)+(string.Empty);

		player01_death.text=(batterScore.player01_death)+(string.Empty);
		player02_death.text=(batterScore.player02_death)+(string.Empty);
		player03_death.text=(batterScore.player03_death)+(string.Empty);
		player04_death.text=(batterScore.player04_death)+(string.Empty);
		
		player01_score.text=(batterScore.player01_score)+(string.Empty);
		player02_score.text=(batterScore.player02_score)+(string.Empty);
		player03_score.text=(batterScore.player03_score)+(string.Empty);
		player04_score.text=(batterScore.player04_score)+(string.Empty);
		
		// Writes PlayerPrefs to disk before the experience animation starts.
		PlayerPrefs.Save();
	}	
		
	public void Update()
	{
		// The level and experience labels show the old values, which trail the stored ones while
		// the animation runs.
		playerLevel.text="l"+Player_Information.GetOldLevel();
		
		//等級不一樣，放音效
		if(oldLv!=Player_Information.GetOldLevel())
		{
			oldLv=Player_Information.GetOldLevel();
			
			levelUpSound.Play();
		}
		
		// Level 30 is treated as the top: the label shows "max" and the bar stops moving. Below
		// it, the label shows the experience within the level, the total minus the threshold of
		// the level below; 250 total with a threshold of 200 shows "50".
		if(Player_Information.GetOldLevel()==30)
			playerExp.text="max";
		else
			playerExp.text=(Player_Information.GetOldExperience()-Player_Information.GetOldUpLevelNeedExp(Player_Information.GetOldLevel()-1))+string.Empty;

		
		if(Player_Information.GetOldLevel()!=30)
		{
			// Each frame in which old experience is below current experience advances it once and
			// keeps the scoring sound playing; once it catches up, the sound stops.
			if(Player_Information.GetOldExperience()<Player_Information.GetExperience())
			{
				Player_Information.AddOldExperience();
			
				if(!ScoringSound.isPlaying)
					ScoringSound.Play();
			}
			else
				ScoringSound.Stop();
			
			// The bar's x scale is that in-level experience divided by the span between the
			// previous and current level thresholds, times the full scale saved in Start.
			float expScaleX=(Player_Information.GetOldExperience()-Player_Information.GetOldUpLevelNeedExp(Player_Information.GetOldLevel()-1))/(Player_Information.GetOldUpLevelNeedExp(Player_Information.GetOldLevel())-Player_Information.GetOldUpLevelNeedExp(Player_Information.GetOldLevel()-1))*X_size;
			
			Vector3 LeftLocalScale=expLeft.localScale;
			LeftLocalScale.x=expScaleX;
			expLeft.localScale=LeftLocalScale;
		}
	}	
}
