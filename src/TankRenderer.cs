/*
 * Chooses which set of tank model renderers this component works with, based on the game type.
 * Three parallel sets exist for six tank models: the plain fields, a _mini set and a _Real set.
 * SetTankRenderer copies the set that matches Game_Information.gameType ("Mini" or "Real") into
 * the plain fields and tankRendererArray. Start then switches off models 02 to 06 of that set,
 * leaving model 01 shown. Any other gameType leaves the plain fields with the values set in the
 * inspector and switches nothing off.
 */
using UnityEngine;

[System.Serializable]
public class TankRenderer : MonoBehaviour {

	public Renderer tankBodyNo01;
	public Renderer tankGunNo01;
	public Renderer tankTurretNo01;
	
	public Renderer tankBodyNo02_1;
	public Renderer tankBodyNo02_2;
	public Renderer tankBodyNo02_3;
	public Renderer tankGunNo02;
	
	public Renderer tankBodyNo03;
	public Renderer tankGunNo03;
	public Renderer tankTurretNo03;

	public Renderer tankBodyNo04;
	public Renderer tankTurretNo04;
	
	public Renderer tankBodyNo05;
	public Renderer tankGunNo05;
	public Renderer tankTurretNo05;

	public Renderer tankBodyNo06;
	public Renderer tankBodyNo06_1;
	public Renderer tankTurretNo06;

	/// <summary>
	/// Active renderer list. SetTankRenderer points it at the array of the chosen set, so it refers
	/// to that same array rather than a copy.
	/// </summary>
	public Renderer[] tankRendererArray;

	/// <summary>
	/// Renderers used when gameType is exactly "Mini". Model 02 has three body parts and no turret
	/// field, and model 04 has no gun field.
	/// </summary>
	public Renderer tankBodyNo01_mini;
	public Renderer tankGunNo01_mini;
	public Renderer tankTurretNo01_mini;
	
	public Renderer tankBodyNo02_1_mini;
	public Renderer tankBodyNo02_2_mini;
	public Renderer tankBodyNo02_3_mini;
	public Renderer tankGunNo02_mini;
	
	public Renderer tankBodyNo03_mini;
	public Renderer tankGunNo03_mini;
	public Renderer tankTurretNo03_mini;
	
	public Renderer tankBodyNo04_mini;
	public Renderer tankTurretNo04_mini;
	
	public Renderer tankBodyNo05_mini;
	public Renderer tankGunNo05_mini;
	public Renderer tankTurretNo05_mini;
	
	public Renderer tankBodyNo06_mini;
	public Renderer tankBodyNo06_1_mini;
	public Renderer tankTurretNo06_mini;

	public Renderer[] tankRendererArray_mini;
	
	/// <summary>
	/// Renderers used when gameType is exactly "Real". They are laid out like the mini set.
	/// </summary>
	public Renderer tankBodyNo01_Real;
	public Renderer tankGunNo01_Real;
	public Renderer tankTurretNo01_Real;
	
	public Renderer tankBodyNo02_1_Real;
	public Renderer tankBodyNo02_2_Real;
	public Renderer tankBodyNo02_3_Real;
	public Renderer tankGunNo02_Real;
	
	public Renderer tankBodyNo03_Real;
	public Renderer tankGunNo03_Real;
	public Renderer tankTurretNo03_Real;
	
	public Renderer tankBodyNo04_Real;
	public Renderer tankTurretNo04_Real;
	
	public Renderer tankBodyNo05_Real;
	public Renderer tankGunNo05_Real;
	public Renderer tankTurretNo05_Real;
	
	public Renderer tankBodyNo06_Real;
	public Renderer tankBodyNo06_1_Real;
	public Renderer tankTurretNo06_Real;
	
	public Renderer[] tankRendererArray_Real;
	
	/// <summary>
	/// SetTankRenderer runs first, so the plain fields already refer to the chosen set before
	/// anything else reads them. The method is virtual so subclasses can change this start-up step.
	/// </summary>
	public virtual void  Start (){
		SetTankRenderer();
		
		
		// Parts of models 02 to 06 are switched off through the active property, so only model 01
		// stays visible at start. The string check is exact and case-sensitive.
		if(Game_Information.gameType == "Mini"){
			tankBodyNo02_1_mini.active = false;
			tankBodyNo02_2_mini.active = false;
			tankBodyNo02_3_mini.active = false;
			tankGunNo02_mini.active = false;
			
			tankBodyNo03_mini.active = false;
			tankGunNo03_mini.active = false;
			tankTurretNo03_mini.active = false;
			
			tankBodyNo04_mini.active = false;
			tankTurretNo04_mini.active = false;
			
			tankBodyNo05_mini.active = false;
			tankGunNo05_mini.active = false;
			tankTurretNo05_mini.active = false;
			
			tankBodyNo06_mini.active = false;
			tankBodyNo06_1_mini.active = false;
			tankTurretNo06_mini.active = false;
		}
		else if(Game_Information.gameType == "Real"){
			tankBodyNo02_1_Real.active = false;
			tankBodyNo02_2_Real.active = false;
			tankBodyNo02_3_Real.active = false;
			tankGunNo02_Real.active = false;
			
			tankBodyNo03_Real.active = false;
			tankGunNo03_Real.active = false;
			tankTurretNo03_Real.active = false;
			
			tankBodyNo04_Real.active = false;
			tankTurretNo04_Real.active = false;
			
			tankBodyNo05_Real.active = false;
			tankGunNo05_Real.active = false;
			tankTurretNo05_Real.active = false;
			
			tankBodyNo06_Real.active = false;
			tankBodyNo06_1_Real.active = false;
			tankTurretNo06_Real.active = false;			
		}
	}

	/// <summary>
	/// Reassigns each plain field to its counterpart in the chosen set. It can be called again
	/// after the game type changes.
	/// </summary>
	public virtual void  SetTankRenderer (){
		if(Game_Information.gameType == "Mini"){
			tankBodyNo01 = tankBodyNo01_mini;
			tankGunNo01 = tankGunNo01_mini;
			tankTurretNo01 = tankTurretNo01_mini;
			
			tankBodyNo02_1 = tankBodyNo02_1_mini;
			tankBodyNo02_2 = tankBodyNo02_2_mini;
			tankBodyNo02_3 = tankBodyNo02_3_mini;
			tankGunNo02 = tankGunNo02_mini;
			
			tankBodyNo03 = tankBodyNo03_mini;
			tankGunNo03 = tankGunNo03_mini;
			tankTurretNo03 = tankTurretNo03_mini;
			
			tankBodyNo04 = tankBodyNo04_mini;
			tankTurretNo04 = tankTurretNo04_mini;
			
			tankBodyNo05 = tankBodyNo05_mini;
			tankGunNo05 = tankGunNo05_mini;
			tankTurretNo05 = tankTurretNo05_mini;
			
			tankBodyNo06 = tankBodyNo06_mini;
			tankBodyNo06_1 = tankBodyNo06_1_mini;
			tankTurretNo06 = tankTurretNo06_mini;
			
			// The array is reassigned as a reference, so later changes to tankRendererArray_mini's
			// elements show up through tankRendererArray.
			tankRendererArray = tankRendererArray_mini;
		}
		else if(Game_Information.gameType == "Real"){
			tankBodyNo01 = tankBodyNo01_Real;
			tankGunNo01 = tankGunNo01_Real;
			tankTurretNo01 = tankTurretNo01_Real;
			
			tankBodyNo02_1 = tankBodyNo02_1_Real;
			tankBodyNo02_2 = tankBodyNo02_2_Real;
			tankBodyNo02_3 = tankBodyNo02_3_Real;
			tankGunNo02 = tankGunNo02_Real;
			
			tankBodyNo03 = tankBodyNo03_Real;
			tankGunNo03 = tankGunNo03_Real;
			tankTurretNo03 = tankTurretNo03_Real;
			
			tankBodyNo04 = tankBodyNo04_Real;
			tankTurretNo04 = tankTurretNo04_Real;
			
			tankBodyNo05 = tankBodyNo05_Real;
			tankGunNo05 = tankGunNo05_Real;
			tankTurretNo05 = tankTurretNo05_Real;
			
			tankBodyNo06 = tankBodyNo06_Real;
			tankBodyNo06_1 = tankBodyNo06_1_Real;
			tankTurretNo06 = tankTurretNo06_Real;
			
			tankRendererArray = tankRendererArray_Real;			
		}
	}
}
