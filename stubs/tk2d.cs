// Replaces 2D Toolkit (tk2d): sprite, text mesh, tiled sprite, sprite animator and UI item, small working replacements written from their callers in src/.
using System;
using UnityEngine;

/// <summary>A sprite, drawn by name (spriteName, spriteId -1) or by index (spriteId, spriteName null).</summary>
[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public int spriteId = -1;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;

	public void SetSprite(string name)
	{
		spriteName = name;
		spriteId = -1;
	}

	public void SetSprite(int id)
	{
		spriteId = id;
		spriteName = null;
	}

	/// <summary>The sprite's box in its own space: a unit box scaled by scale, centred at zero.</summary>
	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, scale);
	}
}

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Vector3 scale = Vector3.one;

	public void Commit()
	{
	}
}

[RequireComponent(typeof(Renderer))]
public class tk2dTiledSprite : MonoBehaviour
{
	public Vector2 dimensions;
}

[RequireComponent(typeof(Renderer))]
public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName;
	public bool playing;

	public void Play(string name)
	{
		clipName = name;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}
}

/// <summary>A button: OnDown when its object is pressed, OnClick when released on it, both only while enabled.</summary>
[RequireComponent(typeof(Renderer))]
public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnClick;

	void OnMouseDown()
	{
		if (enabled && OnDown != null)
			OnDown();
	}

	void OnMouseUpAsButton()
	{
		if (enabled && OnClick != null)
			OnClick();
	}
}
