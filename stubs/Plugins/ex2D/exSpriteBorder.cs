// Stand-in for the ex2D 2D sprite library (1.x): a nine-sliced sprite (a frame that stretches to any width and height).
public class exSpriteBorder : exSpriteBase
{
	public bool useAtlas;
	public exAtlas atlas;
}
