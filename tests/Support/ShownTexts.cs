using System.Collections.Generic;
using System.Linq;

/// <summary>The texts Program.Screen() gives, waited for while a list's rows are filled over frames, and read by object path.</summary>
public static class ShownTexts
{
	/// <summary>The shown texts once one at a path ending so is among them.</summary>
	public static List<string> With(string end)
	{
		List<string> screen = null;
		TestRun.Until(() => (screen = Program.Screen()).Any(line => line.Contains(end + ": ")));
		return screen;
	}

	/// <summary>The text shown at that path.</summary>
	public static string At(this List<string> screen, string path)
	{
		return screen.First(line => line.StartsWith(path + ": ")).Substring(path.Length + 2);
	}
}
