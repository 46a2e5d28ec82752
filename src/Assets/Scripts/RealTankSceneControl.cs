/*
 * Tracks the enemies left in a local tank stage and ends the stage only once. Each destroyed enemy
 * recounts the remainder. When none are left, team "A" is broadcast as winner; when the player
 * dies, "B" is. Both paths load the local end menu, and is_StageEnd keeps a later outcome from
 * firing again.
 */
using System;
using UnityEngine;

[Serializable]
public class RealTankSceneControl : MonoBehaviour
{
	public exSpriteFont enemyCountFont;

	public int enemyNum;

	public int destroyNum;

	public bool is_StageEnd;

	public virtual void Start()
	{
		CountEnemy();
	}

	public virtual void EnemyTankBeDestroy()
	{
		destroyNum++;
		CountEnemy();
		if (enemyNum <= 0 && !is_StageEnd)
		{
			is_StageEnd = true;
			BatterScore batterScore = GameObject.Find("NetWork").GetComponent<BatterScore>();
			batterScore.networkView.RPC("RPCWhoTeamWin", RPCMode.AllBuffered, new object[1]
			{
				"A"
			});
			Application.LoadLevel("EndMenu Local");
		}
	}

	public virtual void PlayerIsDeath()
	{
		if (!is_StageEnd)
		{
			is_StageEnd = true;
			BatterScore batterScore = GameObject.Find("NetWork").GetComponent<BatterScore>();
			batterScore.networkView.RPC("RPCWhoTeamWin", RPCMode.AllBuffered, new object[1]
			{
				"B"
			});
			Application.LoadLevel("EndMenu Local");
		}
	}

	public virtual void CountEnemy()
	{
		// The count is derived rather than decremented. Example: with 10 enemies in the scene and
		// 3 destroyed, 7 remain.
		enemyNum = StaticSceneObj_RealTank.staticEnemyNum - destroyNum;
		if (enemyCountFont != null)
		{
			enemyCountFont.text = enemyNum + string.Empty;
		}
	}
}
