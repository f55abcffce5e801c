using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, an empty save folder and nothing bought.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "farm-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        Host.PersistentDataPath = SaveFolder;
        SetStatic(typeof(DataManager), "s_dataCenter", null);
        ((Dictionary<string, float>)GetStatic(typeof(DataCenter), "s_gameTimeDict")).Clear();
        ((HashSet<string>)GetStatic(typeof(Services.Billing), "s_purchased")).Clear();
        PBase.SceneParam = string.Empty;
        PBase.SceneParamCallback = string.Empty;
    }

    public virtual void Dispose()
    {
        DataManager.DataCenter.CloseDb();
        Host.Reset();
        if (Directory.Exists(SaveFolder))
            Directory.Delete(SaveFolder, true);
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
        {
            Transform parent = prefab.transform;
            foreach (string part in child.Split('/'))
            {
                Transform t = parent.Find(part);
                if (t == null)
                {
                    t = new GameObject(part).transform;
                    t.parent = parent;
                }
                parent = t;
            }
        }
        return prefab;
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

    protected static object GetStatic(Type type, string name)
    {
        return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
    }

    protected static void SetStatic(Type type, string name, object value)
    {
        type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
    }
}
