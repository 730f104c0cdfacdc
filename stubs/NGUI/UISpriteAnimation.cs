// Stand-in for NGUI's UISpriteAnimation: steps a sprite through the atlas sprites named with a prefix, mFPS frames a second.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	[SerializeField] protected bool mSnap = true;

	[NonSerialized] protected UISprite mSprite;
	[NonSerialized] protected float mDelta = 0f;
	[NonSerialized] protected int frameIndex = 0;
	[NonSerialized] protected bool mActive = true;
	[NonSerialized] protected List<string> mSpriteNames = new List<string>();

	protected virtual void Start() => RebuildSpriteList();

	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count <= 1 || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (rate < mDelta)
		{
			mDelta = rate > 0f ? mDelta - rate : 0f;
			if (++frameIndex >= mSpriteNames.Count)
			{
				frameIndex = 0;
				mActive = mLoop;
			}
			if (mActive)
			{
				mSprite.spriteName = mSpriteNames[frameIndex];
				if (mSnap) mSprite.MakePixelPerfect();
			}
		}
	}

	// The sprites of the atlas whose names start with the prefix, in name order.
	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = gameObject.GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (sd != null && (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix))) mSpriteNames.Add(sd.name);
		mSpriteNames.Sort(string.CompareOrdinal);
	}
}
