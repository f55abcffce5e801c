/*
 * Shows a modal message box under the UI root, either as Yes/No or as OK. Both public entry points
 * go through ShowDialog: it instantiates the prefab, calls Init to set the text, callback and
 * visible buttons, then calls Show. Show either at once or after a delay plays a sound, turns on
 * the mask and scales the content in. A button click starts Hide, which disables all buttons and
 * destroys the object after the hide animation, and then reports the pressed button to the stored
 * callback.
 */
using UnityEngine;

/// <summary>
/// 顯異忒雤講崑
/// </summary>
public class MessageBoxDialog : MonoBehaviour 
{
	/// <summary>
    /// 顯異忒雤糞燕
    /// </summary>
	public enum MessageBoxType
	{
		YesNo,	// 岆/屈
		OK,		// 徭協
	}
	
	/// <summary>
    /// 顯異忒雤渣昨
    /// </summary>
	public enum MessageBoxResult
	{
		Yes,	// 岆
		No,		// 屈
		OK,		// 徭協
	}
	
	/// <summary>
	/// Called at most once with the chosen button. The callback may be null, in which case a click
	/// only closes the dialog.
	/// </summary>
	public delegate void OnMessageBoxCallbackDelegate(MessageBoxResult result);
	
	public UILabel LabelText;	// 盾膨扮甜
	
	public UIButton ButtonYes;	// 岆
	public UIButton ButtonNo;	// 屈
	public UIButton ButtonOK;	// 徭協
	
	private OnMessageBoxCallbackDelegate m_callback;	// 指隈傲才

	// 岆/屈忒雤
    public static void ShowMessageYesNo(string text, OnMessageBoxCallbackDelegate callback=null, float delay=0.0f)
    {
		ShowDialog(MessageBoxType.YesNo, text, callback, delay);
    }

	// 徭協忒雤
    public static void ShowMessage(string text, OnMessageBoxCallbackDelegate callback=null, float delay=0.0f)
    {
		ShowDialog(MessageBoxType.OK, text, callback, delay);
    }

	// 怓幗忒雤
    private static void ShowDialog(MessageBoxType mtype, string text, OnMessageBoxCallbackDelegate callback, float delay)
    {
		GameObject uiRoot = GameObject.Find("UI Root");
		// The prefab needs this component plus children named "Content" and "LBMaskTexture", which
		// DoShow and Hide look up with transform.Find.
		GameObject prefab = Resources.Load("UI/Common/Prefabs/MessageBoxDialog") as GameObject;
		GameObject messageBoxDialog = NGUITools.AddChild(uiRoot, prefab);
		MessageBoxDialog dialog = messageBoxDialog.GetComponent<MessageBoxDialog>();
		dialog.Init(mtype, text, callback);

		dialog.Show(delay);
    }
	
	// 兜兵
	public void Init(MessageBoxType mtype, string text, OnMessageBoxCallbackDelegate callback)
	{
		m_callback = callback;

		LabelText.text = text;
		
		// Yes and No are shown only for YesNo and OK only for OK, so just one mode's buttons can
		// be clicked.
		ButtonYes.gameObject.SetActive(mtype == MessageBoxType.YesNo);
		ButtonNo.gameObject.SetActive(mtype == MessageBoxType.YesNo);
		ButtonOK.gameObject.SetActive(mtype == MessageBoxType.OK);
	}
	
	// 器忒雤
	public void Show(float delay)
	{
		// A delay of zero or less shows the dialog at once; otherwise DoShow runs through Invoke
		// after that many seconds.
		if(delay <= 0.0f)
		{
			DoShow();
		}
		else
		{
			Invoke("DoShow", delay);
		}
	}
	
	private void DoShow()
	{
		Common.PlaySoundEffectOneShot("Home:1011");
		
		// 器俶郜叉
		Transform maskTransform = transform.Find("LBMaskTexture");
		maskTransform.gameObject.SetActive(true);

		// 器俶結秘
		GameObject contentGo = transform.Find("Content").gameObject;
		WJAction.ActionShowDialog(contentGo, WJAction.DialogAnimationType.ScaleEaseBack, null);
	}
	
	// 旒掘
	public void Hide()
	{
		// Disabling the colliders stops a second click from running Hide and the callback again
		// while the hide animation plays.
		ButtonYes.collider.enabled = false;
		ButtonNo.collider.enabled = false;
		ButtonOK.collider.enabled = false;
		
		GameObject contentGo = transform.Find("Content").gameObject;
		WJAction.ActionHideDialog(contentGo, WJAction.DialogAnimationType.ScaleEaseBack, (go) =>
											{
												Destroy(gameObject);
											});
	}
	
	// 徴温
	public void OnButtonClick()
	{
		// Hide starts before the callback runs, so the box is already closing if the callback
		// opens another dialog.
		Hide();
		
		Common.PlaySoundEffectOneShot("Home:1008");
		
		// The pressed button is identified by its GameObject name. Any name other than ButtonYES,
		// ButtonNO or ButtonOK closes the dialog without calling back.
		string buttonName = UIButton.current.name;
		
		if(buttonName == "ButtonYES")
		{
			if(m_callback != null)
			{
				m_callback(MessageBoxResult.Yes);
			}
		}
		else if(buttonName == "ButtonNO")
		{
			if(m_callback != null)
			{
				m_callback(MessageBoxResult.No);
			}
		}
		else if(buttonName == "ButtonOK")
		{
			if(m_callback != null)
			{
				m_callback(MessageBoxResult.OK);
			}
		}
	}
}
