using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// One goods on the conveyor: a root under the track that runs along local x, holding the goods
/// model (GoodsTarget) and, at a chance, a box over it (GoodsBox) that opens on a touch.
/// </summary>
public class P006Goods : MonoBehaviour
{
    public delegate void EventGoods(P006Goods sender);
    public event EventGoods OnGoodsMoveOut;
    public event EventGoods OnClickGoodsBox;

    public int GoodsId = 0;
    // What the goods scores in a basket; the scene sets it to the crazy multiplier.
    public int Number = 1;
    public GameObject GoodsTarget = null;
    public GameObject GoodsBox = null;
    protected bool mIsBoxOpened = false;

    public bool IsBoxOpened
    {
        get { return mIsBoxOpened; }
    }

    /// <summary>
    /// Makes the goods of the given id at the start of the track: its model and, when a roll comes
    /// under boxRate, a box over it.
    /// </summary>
    protected static T Generate<T>(int goodsId, Transform parent, float boxRate) where T : P006Goods
    {
        P006GoodsTemplate tem = P006GoodsTemplate.Tem(goodsId);
        GameObject go = new GameObject("goods_" + goodsId);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        T goods = go.AddComponent<T>();
        goods.GoodsId = goodsId;
        goods.GoodsTarget = goods.AddModel(tem.GoodsPrefab, tem.Scale);
        if (Random.value < boxRate)
        {
            goods.GoodsBox = goods.AddModel(tem.BoxPrefab, tem.BoxScale);
            DragObject box = goods.GoodsBox.AddComponent<DragObject>();
            box.NoTouchEffect = true;
            box.CanDragMove = false;
            box.OnTouchBegin += goods.OnTouchBox;
        }
        return goods;
    }

    protected GameObject AddModel(string prefab, float scale)
    {
        GameObject model = Instantiate(Resources.Load(prefab)) as GameObject;
        model.transform.parent = transform;
        model.transform.localPosition = Vector3.zero;
        model.transform.localScale = Vector3.one * scale;
        return model;
    }

    /// <summary>
    /// Runs the given distance along local x in the given time; at the end the goods has left the
    /// screen, reports it and is removed.
    /// </summary>
    public void StartRun(float duration, float distance)
    {
        TweenParms tp = new TweenParms();
        tp.Prop("localPosition", new Vector3(distance, 0, 0), true);
        tp.Ease(EaseType.Linear);
        tp.OnComplete(OnRunOver);
        HOTween.To(transform, duration, tp);
    }

    protected void OnRunOver()
    {
        if (OnGoodsMoveOut != null)
        {
            OnGoodsMoveOut(this);
        }
        Destroy(gameObject);
    }

    protected bool OnTouchBox(DragObject sender)
    {
        if (mIsBoxOpened)
        {
            return true;
        }
        // The box opens once: it pops up, shrinks away and frees the goods under it.
        mIsBoxOpened = true;
        GameObject box = GoodsBox;
        TweenParms tp = new TweenParms();
        tp.Prop("localScale", Vector3.one * 0.01f);
        tp.OnComplete(() => { Destroy(box); });
        HOTween.To(box.transform, 0.3f, tp);

        if (OnClickGoodsBox != null)
        {
            OnClickGoodsBox(this);
        }
        return true;
    }
}
