// Stands in for the ex2D sprite plug-in: exPlane, exSpriteBase, exSprite, exSpriteFont, exSpriteBorder, exAtlas, exGUIBorder.
using UnityEngine;

public class exPlane : MonoBehaviour
{
	public Camera renderCamera { get; set; }
}

public class exSpriteBase : exPlane
{
}

public class exSprite : exSpriteBase
{
}

public class exSpriteFont : exSpriteBase
{
	public string text { get; set; } = "";
	public Color topColor { get; set; } = Color.white;
	public Color botColor { get; set; } = Color.white;
}

public class exSpriteBorder : exSpriteBase
{
	public float width { get; set; }
	public exGUIBorder guiBorder { get; private set; }
	public int index { get; private set; }
	public void SetBorder(exGUIBorder _border, exAtlas _atlas, int _index)
	{
		guiBorder = _border;
		index = _index;
	}
}

public class exAtlas : ScriptableObject
{
}

public class exGUIBorder : ScriptableObject
{
}
