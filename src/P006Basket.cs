using UnityEngine;

/// <summary>
/// A basket under the track that takes one kind of goods; Count is what it has taken.
/// </summary>
public class P006Basket : MonoBehaviour
{
    public int Count = 0;
    // The point the goods drop onto: the child "TriggerPoint", or the basket itself.
    public GameObject TriggerPoint = null;
    protected int mGoodsID = 0;

    public int GoodsID
    {
        get { return mGoodsID; }
        set
        {
            mGoodsID = value;
            // The basket's icon shows the goods it takes.
            UISprite icon = GetComponentInChildren<UISprite>();
            if (icon != null)
            {
                icon.spriteName = P006GoodsTemplate.Tem(mGoodsID).BasketIconName;
            }
        }
    }

    void Awake()
    {
        Transform point = transform.Find("TriggerPoint");
        TriggerPoint = point != null ? point.gameObject : gameObject;
    }
}
