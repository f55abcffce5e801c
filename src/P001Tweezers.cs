/*
 * A tweezers tool whose icon shows what it carries. Setting Type swaps the sprite through
 * IconNames, and TargetWound holds the wound whose dreg is being carried.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class P001Tweezers : P001ToolItem
{
    public UISprite Icon;
    public P001Wound TargetWound = null;

    public Dictionary<P001TweezersType, String> IconNames = new Dictionary<P001TweezersType, string>();

    protected P001TweezersType mType;

    public P001TweezersType Type
    {
        get
        {
            return mType;
        }
        set
        {
            mType = value;
            // Requires IconNames to contain the type, so Type should only be set after Start has
            // filled the map.
            Icon.spriteName = IconNames[mType];
        }
    }

    void Start()
    {
        IconNames.Add(P001TweezersType.P001TweezersTypeNormal, "pig_tweezers_01");
        IconNames.Add(P001TweezersType.P001TweezersTypeStone, "pig_tweezers_03");
        IconNames.Add(P001TweezersType.P001TweezersTypeWood, "pig_tweezers_02");
    }
}
