/*
 * Drives a building model that is a child with the same name as this object. Awake loops the
 * template's idle clip and registers OnAnimationComplete as the model's completion callback. A
 * click plays the template's click clip, but it is ignored while a Decorate on the same object is
 * in edit mode or tweening. When that click clip finishes, OnAnimationComplete does one of four
 * things: it opens a showing task popup's game, opens the Repertory dialog, shows the building's
 * toolbar, or returns to idle. ShowingToolbarBuild tracks the building whose toolbar is open, so
 * opening another hides the previous one.
 */
using System.Collections.Generic;
using UnityEngine;

public class Build : MonoBehaviour
{
    public static Build ShowingToolbarBuild = null;
    private bool m_isClickedAnimation = false;
    private GameObject m_model;

    private void Awake()
    {
        // Requires a direct child named exactly like this object; if none exists, Find returns
        // null and reading gameObject throws.
        m_model = transform.Find(name).gameObject;
        PlayIdleAni();

        //设置回调
        WJAnimationEventDelegate animationEventDelegate = m_model.AddComponent<WJAnimationEventDelegate>();
        // The delegate calls the method named below on EventTarget, so the string must match the
        // public method OnAnimationComplete exactly.
        animationEventDelegate.EventTarget = gameObject;
        animationEventDelegate.OnAnyAnimationCompleteMethod = "OnAnimationComplete";
    }

    private void PlayIdleAni()
    {
        string buildName = GetBuildNameByGameObjectName(name);
        BuildTemplate template = BuildTemplate.Tem(buildName);
        if (template != null && !string.IsNullOrEmpty(template.IdleAnimation))
        {
            // The wrap mode is set on the clip's state before it becomes the default clip, so
            // Play() repeats it instead of stopping after one pass.
            m_model.animation[template.IdleAnimation].wrapMode = WrapMode.Loop;
            m_model.animation.clip = m_model.animation.GetClip(template.IdleAnimation);
            m_model.animation.Play();
        }
    }

	void OnClick()
    {
        Decorate decorate = GetComponent<Decorate>();
        // Only a Decorate that exists and reports not-normal blocks the click; objects without a
        // Decorate always respond.
        if (decorate && !decorate.IsNormalMode)
        {
            return;
        }

		string buildName = GetBuildNameByGameObjectName(name);
		BuildTemplate template = BuildTemplate.Tem(buildName);
		if (template != null)
		{
            Common.PlaySoundEffectOneShot("Home:1014");


            // Marks that a click clip has been started, so OnAnimationComplete acts on completions
            // from then on.
            m_isClickedAnimation = true;
            AnimationClip clip = m_model.animation.GetClip(template.ClickAnimation);
			m_model.animation.clip = clip;
			m_model.animation.Play();
            Debug.Log("play build click animation:" + template.ClickAnimation);
		}
    }

    /// <summary>
    /// 根据建筑模型的GameObject的名字，获得建筑的真正名称。
    /// 如 ：name为"Mine（Clone）"则返回"Mine"
    /// </summary>
    public static string GetBuildNameByGameObjectName(string goName)
    {
        // Linear scan over all templates; the first template whose GameObjectName equals goName
        // exactly gives the key, otherwise the result is string.Empty.
        Dictionary<string, BuildTemplate>.ValueCollection values = BuildTemplate.Dic().Values;
        foreach(BuildTemplate t in values)
        {
            if (t.GameObjectName == goName)
            {
                return t.key;
            }
        }

        return string.Empty;
    }

    public void OnAnimationComplete()
    {
        if (!m_isClickedAnimation)
        {
            return;
        }

        string buildName = GetBuildNameByGameObjectName(name);
        BuildTemplate template = BuildTemplate.Tem(buildName);
        if (template == null)
        {
            return;
        }

        // Only the end of the click clip triggers actions; for example, the CloseAnimation played
        // after the dialog closes also completes but has a different name and falls through.
        if (m_model.animation.clip.name == template.ClickAnimation)
        {
            //如果当前建筑上有出现提示箭头，让提示箭头弹出游戏
            TaskPopup taskPopup = GetComponent<TaskPopup>();
            // A showing task popup takes priority over the dialog and the toolbar.
            if (taskPopup && taskPopup.IsShowing)
            {
                taskPopup.OpenPopupTaskGame();
                return;
            }


            if (buildName == "Repertory")
            {
                //点击的是仓库
                GameObject go = GameObject.Find("UI Root").transform.Find("Screen_Center").gameObject;
                // A new dialog instance is created under Screen_Center on every completed click.
                GameObject repertoryDialog = NGUITools.AddChild(go, Resources.Load("UI/Home/Prefabs/RepertoryDialog") as GameObject);
                RepertoryDialog script = repertoryDialog.GetComponent<RepertoryDialog>();
                // When the dialog closes, the building plays its template CloseAnimation.
                script.OnDialogClosed = OnRepertoryDialogClosed;
                script.Show();
            }
            else  if (!string.IsNullOrEmpty(template.GameName))
            {
                // Hides the other building's toolbar first; HideToolbar clears ShowingToolbarBuild
                // only when it still points at that building.
                if (ShowingToolbarBuild && ShowingToolbarBuild != this)
                {
                    ShowingToolbarBuild.HideToolbar();
                }

                //打开ToolbarBuild
                Transform transToolbarBuild = GameObject.Find("UI Root/Screen_Center/").transform.Find(template.ToolbarName);

                //如果已经购买，则去掉“Lock”
                if (Common.IsInAppPurchasedAny())
                {
                    Transform transLock = transToolbarBuild.Find("ButtonMachine/Lock");
                    if (transLock)
                    {
                        Destroy(transLock.gameObject);
                    }
                }

                // The follow position is refreshed before activation, so the toolbar appears at
                // the building rather than at a stale position.
                transToolbarBuild.GetComponent<WJNGUIFollow3D>().Refresh();
                transToolbarBuild.gameObject.SetActive(true);
                ShowingToolbarBuild = this;

                //如果当前是第一次烤吐司的时候
                if (buildName == "Bread" && DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sWaitCarTask)
                {
                    // During this guide phase, the mask is moved to the machine button at 0.7
                    // scale over 0.5 s, and a hand prompt is shown with no delay.
                    Vector3 pos = transToolbarBuild.Find("ButtonMachine").position;
                    GameGuide.InitAndShow().MaskMoveToNgui(pos, new Vector3(0.7f, 0.7f, 1),
                        0.5f);
                    GameGuide.Current.ShowHandClickPrompt(0f);
                }

            }
            else
            {
                // Buildings with neither the Repertory key nor a GameName go back to their looping
                // idle clip.
                PlayIdleAni();
            }
        }
    }

    public void OnToolbarBuildClick()
    {
        Common.PlaySoundEffectOneShot("Home:1008");

        string buildName = Build.GetBuildNameByGameObjectName(this.name);
        BuildTemplate template = BuildTemplate.Tem(buildName);

        // Passes the template's GameName with empty strings for the other two arguments.
        Common.OpenGame(template.GameName, string.Empty, string.Empty);
    }

    /// <summary>
    /// 隐藏toolbar
    /// 注：这个函数不允许修改任何有持久化意义的数据
    /// </summary>
    public void HideToolbar()
    {
        string buildName = GetBuildNameByGameObjectName(name);
        BuildTemplate template = BuildTemplate.Tem(buildName);
        // The toolbar is found by the template's ToolbarName under Screen_Center and deactivated.
        GameObject.Find("UI Root/Screen_Center/").transform.Find(template.ToolbarName).gameObject.SetActive(false);


        // The shared reference is cleared only if this building owns it, so hiding an inactive
        // toolbar leaves another building's entry intact.
        if (ShowingToolbarBuild == this)
        {
            ShowingToolbarBuild = null;
        }
    }


    private void OnRepertoryDialogClosed()
    {
        string buildName = GetBuildNameByGameObjectName(name);
        // The clip is looked up through the template of this object's mapped name.
        m_model.animation.clip = m_model.animation.GetClip(BuildTemplate.Tem(buildName).CloseAnimation);
        m_model.animation.Play();
    }
}
