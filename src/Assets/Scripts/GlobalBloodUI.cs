/*
 * Scales health bars and colours tower icons. Each bar's original x scale is recorded once and
 * taken as full health. UpdateBlood sets the bar named like the unit to that width × hp / maxhp,
 * with negative hp treated as 0; width 2, maxhp 200, hp 50 gives 0.5. Captured towers turn blue
 * for team A and red for team B, and neutral ones grey.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalBloodUI : MonoBehaviour
{
	public string[] bloodNames;
	public Transform[] bloodSizes;
	public Renderer towerA;
	public Renderer towerB;
	private float[] X_sizes;

	public virtual void Start()
	{
		SetXSizes();
	}

	void SetXSizes()
	{
		// Recording only once keeps a later call from taking an already shrunk bar as full width.
		if (X_sizes != null)
			return;
		X_sizes = new float[bloodSizes.Length];
		for (int i = 0; i < bloodSizes.Length; i++)
			X_sizes[i] = bloodSizes[i].localScale.x;
	}

	public virtual void UpdateBlood(string name, int maxhp, int hp)
	{
		SetXSizes();
		if (hp < 0)
			hp = 0;
		for (int i = 0; i < bloodNames.Length && i < bloodSizes.Length; i++)
		{
			if (bloodNames[i] == name)
			{
				Vector3 scale = bloodSizes[i].localScale;
				scale.x = X_sizes[i] / maxhp * hp;
				bloodSizes[i].localScale = scale;
			}
		}
	}

	public virtual void CaptureTower(string tower, string team)
	{
		if (team == "A")
			SetTowerColor(tower, new Color(0, 0, 1, 1));
		else if (team == "B")
			SetTowerColor(tower, new Color(1, 0, 0, 1));
	}

	public virtual void TowerNeutralization(string tower)
	{
		SetTowerColor(tower, new Color(0.5f, 0.5f, 0.5f, 1));
	}

	void SetTowerColor(string tower, Color color)
	{
		// Only "Tower a" and "Tower b" have icons; other names change nothing.
		Renderer icon = tower == "Tower a" ? towerA : tower == "Tower b" ? towerB : null;
		if (icon != null)
			icon.material.SetColor("_TintColor", color);
	}
}
