// Stand-in for the ex2D 2D sprite library (1.x): an atlas asset, a named list of the images packed in one texture.
using UnityEngine;

public class exAtlas : Object
{
	public class Element
	{
		public string name;
		public float width;
		public float height;
	}

	public Element[] elements = new Element[0];

	// -1 when the atlas holds no image of that name.
	public int GetIndexByName(string _name)
	{
		for (int i = 0; i < elements.Length; i++)
		{
			if (elements[i].name == _name)
				return i;
		}
		return -1;
	}
}
