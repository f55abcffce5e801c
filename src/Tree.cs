/*
 * Lets the player pay coins to cut down a tree, whose cut state is saved under its object name.
 * One toolbar is shared by all trees. Clicking a tree points that toolbar's events and follow
 * target at it and records the tree in the static ShowingToolbarInstance. The cut button can be
 * clicked or dragged onto the tree. A cut charges coins and plays an axe animation and particles;
 * when the axe finishes, the tree is saved as hidden and destroyed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class control a tree object.
/// </summary>
public class Tree : MonoBehaviour 
{
	#region Local members

    private GameObject m_toolbar;
    private GameObject m_axe;
    private bool m_cut;
    public static Tree ShowingToolbarInstance = null;
    private Vector3 m_cutTreeParticle1Pos;

    // Toolbar button drag cache.
    private GameObject m_pressBeginGameObject;
    private Vector3 m_pressBeginPosition;

	#endregion


	#region Unity methods

    /// <summary>
    /// Trees saved as cut are removed at once, before they can be clicked.
    /// </summary>
    private void Start()
    {
        // If this tree is cut, then destroy it.
        if (!DataManager.DataCenter.IsTreeVisible(name))
        {
            DestroyImmediate(gameObject);
        }
    }

    private void OnClick()
    {
        // Clicks are ignored once a cut has started or while the toolbar already belongs to this
        // tree.
        if (m_cut || (ShowingToolbarInstance == this)) 
            return;

        if (!m_toolbar)
            m_toolbar = GameObject.Find("UI Root/Screen_Center").transform.Find("ToolbarTree").gameObject;

        // The cost comes from the TreeCoins property, and int.Parse throws if that value is not an
        // integer.
        int iCost = int.Parse(PropertiesTemplate.Tem("TreeCoins").Value);
        m_toolbar.transform.Find("CutCoins").GetComponent<UILabel>().text = iCost.ToString();

        // Follow the tree.
        WJNGUIEventDelegate button = m_toolbar.GetComponent<WJNGUIEventDelegate>();
        button.EventTarget = this.gameObject;
        
        WJNGUIFollow3D follow3D = m_toolbar.GetComponent<WJNGUIFollow3D>();
        follow3D.Follow3DTransform = this.transform;
		follow3D.Refresh();	// Must follow first before show or will cause a screen flash.

        
        // Show the toolbar.
        if (m_toolbar.gameObject.activeSelf)
        {
            // A toolbar still showing for another tree is switched off before the fade-in.
            m_toolbar.gameObject.SetActive(false);
        }
        WJNGUITools.FadeInChildren(m_toolbar.gameObject, 0.2f, true, true);
        Animation anim = follow3D.gameObject.animation;
        if (anim)
        {
            anim.Play();
        }
        ShowingToolbarInstance = this;

        Common.PlaySoundEffect3D(this.gameObject, "Home:1013");
    }

    public void HideToolbar()
    {
        if (ShowingToolbarInstance == this)
        {
            ShowingToolbarInstance = null;

            WJNGUITools.FadeOutChildren(m_toolbar.gameObject, 0.2f, true, true);
        }
    }

    private void OnToolbarClick()
	{
        string buttonName = WJNGUIEventDelegate.Current.name;
        // m_cut stops a second cut while the axe animation runs.
        if (!m_cut && buttonName == "ButtonCut")
        {
            Common.PlaySoundEffectOneShot("Home:1008");
            CutThisTree();
        }
	}
    
	#endregion


    #region Privaet methods

    private void CutThisTree()
	{
		// The toolbar is hidden before payment, so it closes even when coins run short and the
		// tree stays.
		HideToolbar();

        int iCost = int.Parse(PropertiesTemplate.Tem("TreeCoins").Value);
        if (!DataManager.DataCenter.Coins.UseCoins(iCost))
        {
			MessageBoxDialog.ShowMessage(MessageTemplate.Tem("C002").Text, null);
			return;
		}

        m_cut = true;

        m_axe = Instantiate(Resources.Load("HomeScene/prefab/axe_001") as GameObject) as GameObject;
        WJAnimationEventDelegate animEvent = m_axe.AddComponent<WJAnimationEventDelegate>();
        animEvent.EventTarget = this.gameObject;
        animEvent.OnAnyAnimationCompleteMethod = "OnAxeAnimationComplete";

        Transform axeTrans = m_axe.transform;
        axeTrans.position = transform.position + new Vector3(1.0f, 0.3f, 0);

        m_cutTreeParticle1Pos = transform.position + new Vector3(0.3f, 0.7f, 0);
        StartCoroutine("PlayCutTreeParticle1");

        GameObject particle;
        particle = WJUtils.InstantiatePrefab("Particles/tree02/tree02");
        particle.transform.parent = transform;
        particle.transform.position = transform.position + new Vector3(0, 3.5f, 0.1f);

        animation.Play("sc_plant_tree_cutdown");

        Common.PlaySoundEffect3D(this.gameObject, "Home:1012");
    }

    // Called by tolbar
    public void OnToolbarPress(bool isDown)
    {
        // Remembers the pressed button and its start position for the drag, and turns off screen
        // panning and zooming while the finger is down.
        if (isDown)
        {
            m_pressBeginGameObject = UICamera.lastHit.collider.gameObject;
            Transform t = m_pressBeginGameObject.transform;
            m_pressBeginPosition = t.localPosition;

            WJMoveZoomScreen.Current.MoveEnabled = false;
            WJMoveZoomScreen.Current.ZoomEnabled = false;
        }
        else
        {
            WJMoveZoomScreen.Current.MoveEnabled = true;
            WJMoveZoomScreen.Current.ZoomEnabled = true;
			
        }
	}

	public void OnToolbarDrag(Vector2 delta)
	{
		Transform t = m_pressBeginGameObject.transform;

		// NGUI calculate for pixel position problem.
        Vector2 offset = delta * WJNGUITools.GetActiveUIRoot().pixelSizeAdjustment;
		// The drag delta is in screen pixels, and scaling it by pixelSizeAdjustment turns it into
		// the UI root's units.
		t.localPosition += (Vector3)offset;
    }

    /// <summary>
    /// Releasing the button over the tree counts as a click on the dragged button, which snaps back
    /// after 0.2 seconds. Releasing it anywhere else tweens it back to its start over 0.3 seconds.
    /// </summary>
    public void OnToolbarDragEnd()
    {
        if (WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos, this.gameObject))
        {
            // Restore the button's position in a delay time.
            Invoke("RestoreButtonPosition", 0.2f);

            UIButton.current = m_pressBeginGameObject.GetComponent<UIButton>();
            OnToolbarClick();
            UIButton.current = null;
        }
        else
        {
            Transform t = m_pressBeginGameObject.transform;

            Holoville.HOTween.HOTween.To(t, 0.3f, "localPosition", m_pressBeginPosition);
        }
    }

    private void RestoreButtonPosition()
    {
        Transform t = m_pressBeginGameObject.transform;
        t.localPosition = m_pressBeginPosition;
    }

    /// <summary>
    /// Spawns three cut particles at the saved position, at 0.5, 1.5 and 2.5 seconds after the
    /// coroutine starts.
    /// </summary>
    IEnumerator PlayCutTreeParticle1()
    {
        yield return new WaitForSeconds(0.5f);
        WJUtils.InstantiatePrefab("Particles/cut_tree/cut_tree").transform.position = m_cutTreeParticle1Pos;

        yield return new WaitForSeconds(1.0f);
        WJUtils.InstantiatePrefab("Particles/cut_tree/cut_tree").transform.position = m_cutTreeParticle1Pos;

        yield return new WaitForSeconds(1.0f);
        WJUtils.InstantiatePrefab("Particles/cut_tree/cut_tree").transform.position = m_cutTreeParticle1Pos;
    }

    public void OnAxeAnimationComplete()
    {
        GameObject particle;
        particle = WJUtils.InstantiatePrefab("Particles/tree01/tree01");
        particle.transform.position = transform.position + new Vector3(0.3f, 0.5f, 0);

        // Saving the tree as hidden makes Start remove it the next time this object starts.
        DataManager.DataCenter.SetTreeVisible(name, false);

        Destroy(this.gameObject, 0.5f);
        Destroy(m_axe, 0.5f);
    }

    #endregion
}
