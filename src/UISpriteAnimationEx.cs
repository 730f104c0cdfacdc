/*
 * Extends UISpriteAnimation so that, while bActiveReset is true, each enable restarts the
 * animation from its first frame and shows that sprite at once.
 */
using UnityEngine;

public class UISpriteAnimationEx : UISpriteAnimation
{
    public bool bActiveReset = true;

	// Use this for initialization
	void Start ()
    {
        base.Start();
    }
	
	// Update is called once per frame
	void Update ()
    {
        base.Update();
    }

    void OnEnable()
    {
        if(bActiveReset)
        {
            ResetToBeginning();
        }
    }

	public void ResetToBeginning ()
	{
		mActive = true;
		frameIndex = 0;
		mDelta = 0f;

		// The count check keeps an empty name list from being indexed.
		if (mSprite != null && mSpriteNames.Count > 0)
		{
			mSprite.spriteName = mSpriteNames[frameIndex];
			if (mSnap) mSprite.MakePixelPerfect();
		}
	}
}
