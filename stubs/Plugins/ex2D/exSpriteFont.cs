// Stand-in for the ex2D 2D sprite library (1.x): text drawn with a bitmap font.
using UnityEngine;

public class exSpriteFont : exSpriteBase
{
	public exBitmapFont fontInfo;
	public string text = "";
	public Color topColor = Color.white;
	public Color botColor = Color.white;
	public Color outlineColor = Color.black;
}
