// Stand-in for the NGUI UI library: a widget showing text.
using UnityEngine;

public class UILabel : UIWidget
{
    protected string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
