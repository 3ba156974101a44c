// Stand-in for the ex2D 2D sprite library (1.x): the base of the sprite components. Nothing is drawn; the fields hold what the game sets.
using UnityEngine;

public class exSpriteBase : exPlane
{
	public Color color = Color.white;
	public float width;
	public float height;
	public Vector2 scale = Vector2.one;

	// The library rebuilds the mesh from the fields here; with nothing drawn the fields are the state.
	public virtual void Commit()
	{
	}
}
