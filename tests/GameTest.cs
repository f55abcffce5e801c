using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, an empty save folder and nothing bought. The engine
/// prints an exception thrown inside its callbacks and goes on, so a test fails when one was
/// printed while it ran.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "farm-tests", Guid.NewGuid().ToString("N"));
    readonly TextWriter m_stdErr = Console.Error;
    readonly StringWriter m_errors = new StringWriter();

    protected GameTest()
    {
        Console.SetError(m_errors);
        Host.Reset();
        Host.PersistentDataPath = SaveFolder;
        SetStatic(typeof(DataManager), "s_dataCenter", null);
        ((Dictionary<string, float>)GetStatic(typeof(DataCenter), "s_gameTimeDict")).Clear();
        ((HashSet<string>)GetStatic(typeof(Services.Billing), "s_purchased")).Clear();
        PBase.SceneParam = string.Empty;
        PBase.SceneParamCallback = string.Empty;
        WJSound2D.Mute = false;
    }

    public virtual void Dispose()
    {
        UICamera.currentTouch = null;
        DataManager.DataCenter.CloseDb();
        Host.Reset();
        if (Directory.Exists(SaveFolder))
            Directory.Delete(SaveFolder, true);
        Console.SetError(m_stdErr);
        string errors = m_errors.ToString();
        m_stdErr.Write(errors);
        Assert.DoesNotContain("Exception:", errors);
    }

    /// <summary>The save database opened as ApplicationScene opens it.</summary>
    protected static DataCenter OpenSave()
    {
        DataManager.DataCenter.OpenDb();
        return DataManager.DataCenter;
    }

    /// <summary>
    /// The scene objects that a scene file would hold: "UI Root" with its UI camera, and a main
    /// camera.
    /// </summary>
    protected static GameObject MakeUIRoot()
    {
        var mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        var uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        var uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = uiRoot.transform;
        uiCamera.AddComponent<Camera>().orthographic = true;
        uiCamera.AddComponent<UICamera>();
        return uiRoot;
    }

    /// <summary>
    /// The art is not here, so Resources gives a blank placeholder for each path; a test gives
    /// the placeholder the children and components that the prefab holds.
    /// </summary>
    protected static GameObject Prefab(string path, params string[] children)
    {
        var prefab = (GameObject)Resources.Load(path);
        foreach (string child in children)
            FindOrMake(prefab, child);
        return prefab;
    }

    /// <summary>
    /// A new scene object under the parent (a root without one), at the world position if one
    /// is given, with a box collider if asked.
    /// </summary>
    protected static GameObject Make(string name, Transform parent = null, Vector3? position = null, bool collider = false)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        if (position != null)
            go.transform.position = position.Value;
        if (collider)
            go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>A scene file's object at the middle of the main camera's view, 10 m ahead.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, bool collider = false)
    {
        return Make(name, parent == null ? null : parent.transform, new Vector3(0, 0, 10), collider);
    }

    /// <summary>A scene object at the path from the roots, made with its parents where missing.</summary>
    protected static GameObject FindOrMake(string path)
    {
        int slash = path.IndexOf('/');
        string root = slash < 0 ? path : path.Substring(0, slash);
        GameObject go = GameObject.Find(root) ?? new GameObject(root);
        return slash < 0 ? go : FindOrMake(go, path.Substring(slash + 1));
    }

    /// <summary>The object at the path below the parent, made with its parents where missing.</summary>
    protected static GameObject FindOrMake(GameObject parent, string path)
    {
        Transform t = parent.transform;
        foreach (string part in path.Split('/'))
        {
            Transform child = t.Find(part);
            if (child == null)
            {
                child = new GameObject(part).transform;
                child.parent = t;
            }
            t = child;
        }
        return t.gameObject;
    }

    /// <summary>Sends a button's click as NGUI does: UIButton.current is the button.</summary>
    protected static void Click(GameObject button, GameObject target, string method)
    {
        var uiButton = button.GetComponent<UIButton>() ?? button.AddComponent<UIButton>();
        var last = UIButton.current;
        UIButton.current = uiButton;
        target.SendMessage(method, SendMessageOptions.RequireReceiver);
        UIButton.current = last;
    }

    /// <summary>The message box prefab: its text and the Yes, No and OK buttons.</summary>
    protected static void FurnishMessageBox()
    {
        GameObject prefab = Prefab("UI/Common/Prefabs/MessageBoxDialog", "LBMaskTexture",
            "Content/LabelText", "Content/ButtonYES", "Content/ButtonNO", "Content/ButtonOK");
        Transform content = prefab.transform.Find("Content");
        var box = prefab.AddComponent<MessageBoxDialog>();
        box.LabelText = content.Find("LabelText").gameObject.AddComponent<UILabel>();
        box.ButtonYes = content.Find("ButtonYES").gameObject.AddComponent<UIButton>();
        box.ButtonNo = content.Find("ButtonNO").gameObject.AddComponent<UIButton>();
        box.ButtonOK = content.Find("ButtonOK").gameObject.AddComponent<UIButton>();
        foreach (UIButton b in new[] { box.ButtonYes, box.ButtonNo, box.ButtonOK })
            b.gameObject.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Presses a button of the newest message box and gives the box's text; then runs the game
    /// on for the seconds asked (the box's hide and the answer's effects).
    /// </summary>
    protected static string Answer(string button, float thenRun = 0f)
    {
        MessageBoxDialog[] boxes = UnityEngine.Object.FindObjectsOfType<MessageBoxDialog>();
        MessageBoxDialog box = boxes[boxes.Length - 1];
        string text = box.LabelText.text;
        Click(box.transform.Find("Content/" + button).gameObject, box.gameObject, "OnButtonClick");
        if (thenRun > 0f)
            Host.Run(thenRun);
        return text;
    }

    /// <summary>The guide prefab: the mask with its border sprites, the talk panel and the hand.</summary>
    protected static void MakeGuidePrefab()
    {
        GameObject prefab = Prefab("UI/Common/Prefabs/GameGuide", "Mask/Top", "Mask/Bottom", "Mask/Left",
            "Mask/Right", "Mask/Center", "Talk/Text", "Hand");
        var guide = prefab.AddComponent<GameGuide>();
        Transform mask = prefab.transform.Find("Mask");
        guide.MaskGameObject = mask.gameObject;
        guide.SpriteTop = mask.Find("Top").gameObject.AddComponent<UISprite>();
        guide.SpriteBottom = mask.Find("Bottom").gameObject.AddComponent<UISprite>();
        guide.SpriteLeft = mask.Find("Left").gameObject.AddComponent<UISprite>();
        guide.SpriteRight = mask.Find("Right").gameObject.AddComponent<UISprite>();
        guide.SpriteCenter = mask.Find("Center").gameObject.AddComponent<UISprite>();
        guide.CenterCollider = guide.SpriteCenter.gameObject.AddComponent<BoxCollider>();
        guide.TalkGameObject = prefab.transform.Find("Talk").gameObject;
        guide.TalkGameObject.AddComponent<UISprite>();
        guide.TalkGameObject.SetActive(false);
        guide.TalkLabelText = guide.TalkGameObject.transform.Find("Text").gameObject.AddComponent<UILabel>();
        guide.TalkLabelText.gameObject.AddComponent<TypewriterEffect>();
        guide.SpriteHand = prefab.transform.Find("Hand").gameObject.AddComponent<UISprite>();
    }

    /// <summary>
    /// The prefabs every mini-game's page loads: the back button, the snapshot, the win effect and
    /// the guide that speaks its dub.
    /// </summary>
    protected static void FurnishGamePrefabs()
    {
        MakeGuidePrefab();
        Prefab("UI/Common/Prefabs/Goback", "button").AddComponent<UIAnchor>();
        Prefab("UI/Common/Prefabs/Snapshot").AddComponent<Snapshot>();
        Prefab("Particles/GameCompleted/EffectRoot", "winner");
    }

    /// <summary>
    /// The panel of a machine game (P009, P010) that shows its recipe: for each of three items a
    /// sprite and a count label, and the tick and effect, hidden, for when it is all in.
    /// </summary>
    protected static GameObject MakeRecipePanel(string name, string item, Transform uiRoot)
    {
        var panel = Make(name, uiRoot);
        for (int i = 1; i <= 3; i++)
        {
            Make("Sprite" + item + i, panel.transform).AddComponent<UISprite>();
            Make("Label" + item + i, panel.transform).AddComponent<UILabel>();
            Make("SpriteOK" + i, panel.transform).SetActive(false);
            Make("effect" + i, panel.transform).SetActive(false);
        }
        return panel;
    }

    /// <summary>
    /// The shut dialog of a machine game (P009, P010) that chooses what it makes: a button with a
    /// collider for each choice, and its clicks sent on as OnSelectFeedButtonClick.
    /// </summary>
    protected static GameObject MakeSelectDialog(string name, Transform uiRoot, params string[] choices)
    {
        var dialog = Make(name, uiRoot);
        var content = Make("Content", dialog.transform);
        foreach (string choice in choices)
            Make("Button" + choice, content.transform, collider: true);
        var clicks = dialog.AddComponent<WJNGUIEventDelegate>();
        clicks.OnClickMethod = "OnSelectFeedButtonClick";
        dialog.SetActive(false);
        return dialog;
    }

    /// <summary>NGUI's current touch: a new one, with its id.</summary>
    protected static void BeginTouch(int id = 1)
    {
        UICamera.currentTouch = new UICamera.MouseOrTouch();
        UICamera.currentTouchID = id;
    }

    /// <summary>NGUI's first messages for a finger that takes an object: press and drag start.</summary>
    protected static void Press(Component target)
    {
        target.SendMessage("OnPress", true);
        target.SendMessage("OnDragStart");
    }

    /// <summary>Then its drags, with the object held at a point; one a frame if asked.</summary>
    protected static void DragAt(Component target, Vector3 at, int times = 1, bool oneAFrame = false)
    {
        for (int i = 0; i < times; i++)
        {
            target.transform.position = at;
            target.SendMessage("OnDrag", Vector2.zero);
            if (oneAFrame)
                Host.RunFrame();
        }
    }

    /// <summary>
    /// NGUI's messages for one finger from press to release: press, drag start, drags by the
    /// deltas, release.
    /// </summary>
    protected static void Touch(GameObject target, params Vector2[] drags)
    {
        Press(target.transform);
        foreach (Vector2 delta in drags)
            target.SendMessage("OnDrag", delta);
        target.SendMessage("OnPress", false);
    }

    /// <summary>
    /// A new touch that presses the object and drags it by nothing, with no drag start, as NGUI
    /// sends it; it lets go if asked.
    /// </summary>
    protected static void Drag(GameObject target, bool release = false)
    {
        BeginTouch(0);
        target.SendMessage("OnPress", true);
        target.SendMessage("OnDrag", Vector2.zero);
        if (release)
            target.SendMessage("OnPress", false);
    }

    /// <summary>A tap as NGUI sends it: press, release and click.</summary>
    protected static void Tap(Component target)
    {
        UICamera.currentTouch = new UICamera.MouseOrTouch();
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
    }

    /// <summary>One touch event as NGUI sends it, with the touch at a screen point.</summary>
    protected static void TouchAt(GameObject go, string message, object value, float x, float y)
    {
        UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(x, y) };
        go.SendMessage(message, value, SendMessageOptions.RequireReceiver);
    }

    protected static object GetStatic(Type type, string name)
    {
        return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
    }

    protected static void SetStatic(Type type, string name, object value)
    {
        type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
    }

    protected static object GetField(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
