// Stand-in for the ex2D 2D sprite library (1.x): a sprite showing one image of an atlas, or a whole texture.
using UnityEngine;

public class exSprite : exSpriteBase
{
	public bool useAtlas;
	public exAtlas atlas;
	public int index = -1;
	// When false, the sprite takes the size of its atlas image on Commit.
	public bool customSize;
	public bool hFlipped;

	public exAtlas.Element GetCurrentElement()
	{
		if (!useAtlas || atlas == null || index < 0 || index >= atlas.elements.Length)
			return null;
		return atlas.elements[index];
	}

	// With _resize the size follows the new image at once.
	public void SetSprite(exAtlas _atlas, int _index, bool _resize = true)
	{
		atlas = _atlas;
		index = _index;
		useAtlas = true;
		if (_resize)
			TakeElementSize();
	}

	public override void Commit()
	{
		if (!customSize)
			TakeElementSize();
	}

	public void HFlip()
	{
		hFlipped = !hFlipped;
	}

	// Shows the given percentage of an image of objectSize (-1 keeps that side): the size
	// shrinks and the texture is scaled to match, as AMisc.SetClip does.
	public void SetClip(Vector2 objectSize, Vector2 clipPercent)
	{
		if (-1 != objectSize.x)
			width = objectSize.x * clipPercent.x * 0.01f;
		if (-1 != objectSize.y)
			height = objectSize.y * clipPercent.y * 0.01f;
		Renderer r = GetComponent<Renderer>();
		if (r != null && r.material != null)
			r.material.SetTextureScale("_MainTex", new Vector2(clipPercent.x * 0.01f, clipPercent.y * 0.01f));
		Commit();
	}

	// An atlas sprite picks the atlas image named as the path's last part; a texture sprite
	// loads the texture from Resources. bResize makes the sprite take the image's size.
	public void SetImage(string strPath, bool bResize)
	{
		if (useAtlas)
		{
			if (atlas != null)
			{
				int i = atlas.GetIndexByName(strPath.Substring(strPath.LastIndexOf('/') + 1));
				if (i >= 0)
					SetSprite(atlas, i, false);
			}
			if (bResize)
				customSize = false;
		}
		else
		{
			Texture2D texture = Resources.Load(strPath) as Texture2D;
			if (texture == null)
				return;
			Renderer r = GetComponent<Renderer>();
			if (r != null && r.material != null)
				r.material.mainTexture = texture;
			if (bResize)
			{
				width = texture.width;
				height = texture.height;
			}
		}
		Commit();
	}

	void TakeElementSize()
	{
		exAtlas.Element e = GetCurrentElement();
		if (e != null)
		{
			width = e.width;
			height = e.height;
		}
	}
}
