// Part of the stand-in for the Unity engine: namespaces that game files name in a `using` but take nothing from.
// Each holds one internal placeholder only so that the namespace exists and the `using` compiles.

namespace UnityEngine.UI
{
	// SSchedule.cs: `using UnityEngine.UI;`, nothing used.
	internal static class NamespacePlaceholder
	{
	}
}

namespace UnityEngine.Networking
{
	// LoginNet.ItemsAndFriends.cs: `using UnityEngine.Networking;`, nothing used.
	internal static class NamespacePlaceholder
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	// SCard.cs: `using UnityEngine.SocialPlatforms;`, nothing used.
	internal static class NamespacePlaceholder
	{
	}
}

namespace UnityEditor
{
	// CardMenuGrowth.cs: `using UnityEditor;`, nothing used.
	internal static class NamespacePlaceholder
	{
	}
}

namespace AOT
{
	// Lua.CallFromTable.cs and Lua.RegisterAndStackCall.cs: `using AOT;`, nothing used (their callback attribute is MonoTouch's, in the game).
	internal static class NamespacePlaceholder
	{
	}
}
