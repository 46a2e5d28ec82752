/*
 * Fills the player stats panel from Player_Information. HP, attack and speed grow by 5, 2 and 1
 * per level from 100, 40 and 70, so level 10 shows HP 150. The expLeft bar's Start-time x scale is
 * its full width. ShowInfo shrinks the bar to the share of the current level's experience earned,
 * and at level 30 the text reads "max" with a full bar.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerInfoShow : MonoBehaviour
{
    public exSpriteFont playerLevel;
    public exSpriteFont playerExp;
    public exSpriteFont playerHP;
    public exSpriteFont PlayerAtk;
    public exSpriteFont PlayerSpd;
    public Transform expLeft;
    public float X_size;

    public virtual void Start()
    {
        X_size = expLeft.localScale.x;
        ShowInfo();
    }

    public virtual void ShowInfo()
    {
        int level = Player_Information.GetLevel();
        float levelExp = Player_Information.GetUpLevelNeedExp(level - 1);
        // If the previous level's threshold is 100 and the next is 300, needExp is 200, and 150
        // experience fills a quarter of the bar.
        float needExp = Player_Information.GetUpLevelNeedExp(level) - levelExp;
        Vector3 expScale = expLeft.localScale;

        playerLevel.text = "l" + level;
        if (level == 30)
        {
            playerExp.text = "max";
            expScale.x = X_size;
        }
        else
        {
            playerExp.text = (Player_Information.GetExperience() - levelExp) + string.Empty;
            // A zero or negative gap between thresholds gives an empty bar instead of a division
            // by zero.
            expScale.x = needExp > 0 ? (Player_Information.GetExperience() - levelExp) / needExp * X_size : 0;
        }
        expLeft.localScale = expScale;
        playerHP.text = "HP : " + (level * 5 + 100);
        PlayerAtk.text = "attack : " + (level * 2 + 40);
        PlayerSpd.text = "speed : " + (level * 1 + 70);
    }
}
