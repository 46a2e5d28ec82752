/*
 * Every 0.2 s from Start, sets the font text to "hp:" followed by the linked PlayerProperty's hp.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHpShow : MonoBehaviour
{
    public PlayerProperty playerproperty;
    public exSpriteFont exFont;
    public virtual void Start()
    {
        InvokeRepeating("ShowHp",0,0.2f);
    }
    public virtual void ShowHp()
    {
        exFont.text = ("hp:" + playerproperty.hp);
    }
}
