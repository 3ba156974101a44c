// Stand-in for the ex2D 2D sprite library (1.x): a bitmap font asset (per-character metrics and line height).
using System.Collections.Generic;
using UnityEngine;

public class exBitmapFont : Object
{
	public class CharInfo
	{
		public int id;
		public int xadvance;
	}

	public int lineHeight;
	public List<CharInfo> charInfos = new List<CharInfo>();

	// null when the font has no such character.
	public CharInfo GetCharInfo(int _id)
	{
		foreach (CharInfo c in charInfos)
		{
			if (c.id == _id)
				return c;
		}
		return null;
	}
}
