// Stand-in for NGUI's UIAtlas: a texture with a list of named sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public Texture texture => material != null ? material.mainTexture : null;
	public List<UISpriteData> spriteList { get => mSprites; set => mSprites = value; }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData sd in mSprites) if (sd != null && sd.name == name) return sd;
		return null;
	}
}
