/*
 * Shows a shared toolbar popup over this object when a popup task it listens for becomes current,
 * and opens that task's game when the toolbar is clicked. Start checks the stored current popup
 * task after two seconds and also subscribes to new popup tasks from TaskCenter; both paths end in
 * OnNewPopupTask. Only names registered with AddListenPopupTaskName are shown. The toolbar under
 * "UI Root" is one object shared by every TaskPopup: the last one to show it becomes its event
 * target, and HideToolbar fades it out only while this object is still that target.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskPopup : MonoBehaviour {
	private string m_currentPopupTaskName;
	private bool m_isShowing = false;
	private List<string> m_listenPopupTaskList = new List<string>();

	// Use this for initialization
	void Start () {
		Invoke ("CheckMyPopupTask", 2f);
		TaskCenter.Current.OnNewPopupTask += OnNewPopupTask;
	}

	void CheckMyPopupTask() {
		string popupTaskName = DataManager.DataCenter.Task.CurrentPopupTask;
		if (!string.IsNullOrEmpty (popupTaskName)) {
			OnNewPopupTask (popupTaskName);
		}
	}
	
	private void OnNewPopupTask(string popupTaskName) {
		// A task this object does not listen for takes over the popup, so this object's own
		// toolbar is hidden if it was showing.
		if (m_listenPopupTaskList.IndexOf (popupTaskName) == -1) {
			if (m_isShowing) {
				HideToolbar ();
			}
			return;
		}

		// Show ToolbarPopupTask
		m_currentPopupTaskName = popupTaskName;
		m_isShowing = true;
		GameObject toolbar = GameObject.Find("UI Root").transform.Find("Screen_Center/ToolbarPopupTask").gameObject;
		string spriteName = BuildPopupTaskTemplate.Tem (popupTaskName).SpriteName;

		UIButton btn = toolbar.transform.Find ("ButtonPopupTask").GetComponent<UIButton> ();
		btn.normalSprite= spriteName;
		UISprite btnImg = toolbar.transform.Find ("ButtonPopupTask/Background").GetComponent<UISprite> ();
		btnImg.spriteName = spriteName;
		btnImg.MakePixelPerfect ();
		
		// Fading in and attaching the follow target happen only when the toolbar is hidden; an
		// already visible toolbar keeps following its earlier transform.
		if (!toolbar.activeSelf) {
			WJNGUITools.FadeInChildren (toolbar, 0.2f, true, true);
			WJNGUIFollow3D followScript = toolbar.GetComponent<WJNGUIFollow3D> ();
			followScript.Follow3DTransform = this.transform;
			followScript.Refresh ();
		}
		// Becoming the event target makes HideToolbar on any other TaskPopup leave the toolbar
		// alone.
		toolbar.GetComponent<WJNGUIEventDelegate> ().EventTarget = this.gameObject;

        if (popupTaskName == "PigP003" || popupTaskName == "CowP003" || popupTaskName == "SheepP003")
        {
            RailingAnimal animal = this.GetComponent<RailingAnimal>();
            if (animal)
            {
                animal.PopupTaskAnimalHungry();
            }
        }
	}

	public void HideToolbar() {
		m_isShowing = false;
		GameObject toolbar = GameObject.Find("UI Root").transform.Find("Screen_Center/ToolbarPopupTask").gameObject;
		WJNGUIEventDelegate eventDelegateScript = toolbar.GetComponent<WJNGUIEventDelegate> ();
		// Another TaskPopup may have taken the toolbar since this one showed it; in that case only
		// m_isShowing is cleared.
		if ( eventDelegateScript.EventTarget == this.gameObject) {
			eventDelegateScript.EventTarget = null;
			WJNGUIFollow3D followScript = toolbar.GetComponent<WJNGUIFollow3D> ();
			followScript.Follow3DCollider = null;
			WJNGUITools.FadeOutChildren (toolbar, 0.2f, true, true);
		}
	}

	public void OnToolbarPopupTaskClick() {
		Common.PlaySoundEffectOneShot ("Home:1008");
		OpenPopupTaskGame ();
	}

	public void OpenPopupTaskGame() {
		BuildPopupTaskTemplate taskTemplate = BuildPopupTaskTemplate.Tem (m_currentPopupTaskName);
		
		string gameParam = taskTemplate.GameParam;
		if (!string.IsNullOrEmpty (gameParam)) {
			// GameParam may list alternatives separated by ':'. For example, "a:b:c" gives three
			// entries, and one is picked by the index from WJUtils.RandomInt(3). A single entry is
			// used as it stands.
			string[] gameParamList = gameParam.Split (':');
			if (gameParamList.Length > 1) {
				gameParam = gameParamList [WJUtils.RandomInt (gameParamList.Length)];
			}
		}

		// Game "P003" opens no game and feeds the RailingAnimal on this object instead.
		if (taskTemplate.GameName == "P003") {
            RailingAnimal animal = this.GetComponent<RailingAnimal>();
            if (animal)
            {
                animal.OnToolbarClickFeedAnimal();
            }
		} else {
			Common.OpenGame (taskTemplate.GameName, gameParam, string.Empty);
		}
	}

	/// <summary>
	/// Returns this so several names can be registered in one chained expression.
	/// </summary>
	public TaskPopup AddListenPopupTaskName(string taskName) {
		m_listenPopupTaskList.Add (taskName); return this;
	}
	
	public bool IsShowing {
		get { return m_isShowing; }
	}
}
