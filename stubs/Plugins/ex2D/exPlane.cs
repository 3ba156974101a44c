// Stand-in for the ex2D 2D sprite library (1.x): the plane every ex2D sprite sits on, with its anchor.
using UnityEngine;

// In the library an ex2D sprite draws through a mesh renderer, which the game reaches as `renderer`.
[RequireComponent(typeof(MeshRenderer))]
public class exPlane : MonoBehaviour
{
	public enum Anchor
	{
		TopLeft,
		TopCenter,
		TopRight,
		MidLeft,
		MidCenter,
		MidRight,
		BotLeft,
		BotCenter,
		BotRight,
	}

	public Anchor anchor = Anchor.MidCenter;
}

// `using ex2D;` appears in the game; the library's classes themselves have no namespace.
namespace ex2D
{
	internal static class NamespaceMarker
	{
	}
}
