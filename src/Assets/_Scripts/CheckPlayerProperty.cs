/*
 * Stores hp, attack and speed with fixed offsets (+20, +10, +30) and calls Network.Disconnect(200)
 * whenever a later reported value fails to match.
 */
using UnityEngine;

[System.Serializable]
public class CheckPlayerProperty : MonoBehaviour {

	public int oldHp;
	public int maxHp;
	public int oldAtk;
	public int oldSpd;

	public virtual void SetHp ( int hp  ){
		oldHp = hp+20;
		maxHp = oldHp;
	}
	public virtual void SetOldHp ( int hp  ){
		oldHp = hp+20;
	}
	public virtual void HpCheck ( int hp , int d  ){
		// Reported hp must equal the last hp minus damage d: stored 120 (hp 100) with d 30 expects
		// 70; hp at or below zero resets to maxHp.
		if(hp!=oldHp-20-d){
			Network.Disconnect(200);
		}else{
			if(hp<=0){
				oldHp = maxHp;
			}else{
				oldHp = hp+20;
			}
		}
	}
	public virtual void SetOldAtk ( int atk  ){
		oldAtk = atk+10;
	}
	public virtual void AtkCheck ( int atk  ){
		if(atk!=oldAtk-10){
			Network.Disconnect(200);
		}
	}
	public virtual void SetOldSpd ( int spd  ){
		oldSpd = spd+30;
	}
	public virtual void SpdCheck ( int spd  ){
		if(spd!=oldSpd-30){
			Network.Disconnect(200);
		}
	}
}
