/*
 * Shows a flat plane under an object being moved, kept centered on that object's collider and
 * sized to its x/z footprint. While visible it counts other trigger colliders it overlaps, turns
 * ColorNG when the count is above zero and back to the original color at zero, and reports each
 * switch through the callback given to ShowAndFollow. Update reads the followed collider, so
 * ShowAndFollow must set it before the plane is active; Hide drops the callback and fades the
 * plane out before deactivating it.
 */
using UnityEngine;

public class MovingPlane : MonoBehaviour
{
	public delegate void OnColorChangedDelegate(Color color, bool bOK);
	
	
	public Color ColorNG;
	
	
	private Color m_colorOK;
	
	private GameObject m_followGameObject;
	private Collider m_followCollider;
	private bool m_isVisible;

	/// <summary>
	/// Overlaps with colliders other than the followed object; clamped so it never goes below 0.
	/// </summary>
	private int m_inColliderCount;
	private bool m_isFollowScale;
	private bool m_isOK = true;
	private OnColorChangedDelegate m_onColorChanged;

	void Awake()
	{
		// The OK color is whatever the material has at Awake; ColorNG is set from outside.
		m_colorOK = renderer.material.color;
	}
	
	void Update()
	{
		Vector3 v = m_followCollider.bounds.center;
		// The plane keeps its own height and follows only in x and z.
		v.y = transform.position.y;
		transform.position = v;
		
		//有縮放功能，所以每刷新都要做大小調整
		if (m_isFollowScale)
		{
			InitPlaneSize();
		}
	}
	
	void OnTriggerEnter(Collider target)
	{
		if (!m_isVisible)
			return;
		
		if (target.gameObject == m_followGameObject)
			return; //不檢查碰到自己
		
		
		m_inColliderCount++;
		// Any overlap marks the spot as not allowed.
		if (m_inColliderCount > 0)
			SetAsNGColor();
	}
	
	void OnTriggerExit(Collider target)
	{
		if (!m_isVisible)
			return;
		
		if (target.gameObject == m_followGameObject)
			return; //不檢查碰到自己
		
		
		m_inColliderCount--;
		if (m_inColliderCount < 0)
			m_inColliderCount = 0;
		if (m_inColliderCount <= 0)
			SetAsOKColor();
	}
	
	void OnHideComplete()
	{
		gameObject.SetActive(false);
	}
	
	public void ShowAndFollow(GameObject go, OnColorChangedDelegate onColorChanged,float y)
	{
		m_isOK = true;
		m_onColorChanged = onColorChanged;
		
		m_followGameObject = go;
		m_followCollider = go.collider;
		
		Vector3 v = m_followCollider.bounds.center;
		v.y =  y; //NGUI bug, if set to 0 Sometime Plane will not show
		transform.position = v;
		InitPlaneSize();
		
		gameObject.SetActive(true);
		Color color = m_colorOK;
		color.a = 0.0f;
		renderer.material.color = color;
		iTween.Stop(gameObject);
		iTween.ColorTo(gameObject, m_colorOK, 0.3f);
		
		m_isVisible = true;
		
		// Starts from 0 because triggers are ignored while hidden, so an old count would be stale.
		m_inColliderCount = 0;
	}
	
	public void Hide(bool immediate = false)
	{
		m_isVisible = false;
		m_onColorChanged = null;
		
		if (immediate)
		{
			OnHideComplete();
		}
		else
		{
			Color color = m_colorOK;
			color.a = 0.0f;
			iTween.Stop(gameObject);
			iTween.ColorTo(gameObject, iTween.Hash(
				"time", 0.3f,
				"color", color,
				"oncompletetarget", gameObject,
				"oncomplete", "OnHideComplete"
				));
		}
	}
	
	public void InitPlaneSize()
	{
		Bounds b = m_followCollider.bounds;
		// Local y scale takes the world z extent, so the plane's local y axis is expected to lie
		// along world z.
		Vector3 v = new Vector3(b.size.x, b.size.z, 1);
		transform.localScale = v;
	}
	
	public void BeginFollowScale()
	{
		// Keeps resizing every frame while the followed object is being scaled; RefreshPlaneSize
		// stops that and sizes once.
		m_isFollowScale = true;
	}
	
	public void RefreshPlaneSize()
	{
		m_isFollowScale = false;
		
		InitPlaneSize();
	}
	
	public void SetAsOKColor()
	{
		m_isOK = true;
		// Stopping iTween keeps a running fade from overwriting the color set here.
		iTween.Stop(gameObject);
		renderer.material.color = m_colorOK;
		if (m_onColorChanged != null)
			m_onColorChanged(m_colorOK, true);
	}
	
	public void SetAsNGColor()
	{
		m_isOK = false;
		iTween.Stop(gameObject);
		renderer.material.color = ColorNG;
		if (m_onColorChanged != null)
			m_onColorChanged(ColorNG, false);
	}
	
	public bool IsOKStatus
	{
		get
		{
			return m_isOK;
		}
	}
	
	public bool IsVisible
	{
		get
		{
			return m_isVisible;
		}
	}
}
