// Stand-in for the NGUI UI library: helpers to add children, sprites and colliders and to search the tree.
using UnityEngine;

public static class NGUITools
{
    // A child of the parent: a copy of the prefab, or a new empty object when there is none.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? Object.Instantiate(prefab) as GameObject : new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // A new child holding a sprite, drawn above the widgets already under the parent.
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        // One more than the highest depth of the widgets under the parent.
        int depth = 0;
        if (go != null)
        {
            foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
                depth = Mathf.Max(depth, w.depth + 1);
        }
        GameObject child = AddChild(go, null);
        child.name = "Sprite";
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.depth = depth;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go != null ? FindInParents<T>(go.transform) : null;
    }

    // The first T on the object or one of its parents.
    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
                return comp;
        }
        return null;
    }

    // A box collider fitted around the object's widgets, so it takes touches.
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null)
            return null;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
            box = go.AddComponent<BoxCollider>();
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
        box.center = b.center;
        box.size = new Vector3(b.size.x, b.size.y, 0f);
        return box;
    }
}
