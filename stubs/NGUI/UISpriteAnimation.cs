// Stand-in for the NGUI UI library: plays the atlas sprites whose names start with a prefix on the sprite beside it.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    protected bool mActive = true;
    protected int mIndex = 0;
    protected float mDelta = 0f;
    protected List<string> mSpriteNames = new List<string>();

    protected virtual void Start()
    {
        RebuildSpriteList();
    }

    protected virtual void Update()
    {
        if (!mActive || mSpriteNames.Count < 2 || framesPerSecond <= 0)
            return;
        UISprite sprite = GetComponent<UISprite>();
        float rate = 1f / framesPerSecond;
        mDelta += Time.deltaTime;
        while (mActive && mDelta >= rate)
        {
            mDelta -= rate;
            if (++mIndex >= mSpriteNames.Count)
            {
                // The last frame stays when not looping.
                mIndex = loop ? 0 : mSpriteNames.Count - 1;
                mActive = loop;
            }
            if (sprite != null)
                sprite.spriteName = mSpriteNames[mIndex];
        }
    }

    // The names of the frames, in name order.
    protected void RebuildSpriteList()
    {
        mSpriteNames.Clear();
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null || sprite.atlas == null)
            return;
        foreach (UISpriteData sd in sprite.atlas.spriteList)
        {
            if (sd.name.StartsWith(namePrefix ?? ""))
                mSpriteNames.Add(sd.name);
        }
        mSpriteNames.Sort(System.StringComparer.Ordinal);
    }

    // Plays again from the first frame.
    public void Reset()
    {
        RebuildSpriteList();
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && mSpriteNames.Count > 0)
            sprite.spriteName = mSpriteNames[0];
    }
}
