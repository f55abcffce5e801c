/*
 * Makes a flat, dark, translucent copy of its own object that acts as a ground shadow. At Start
 * the copy is placed under the same parent, and its collider, rigidbody, DragObject and this
 * script are removed. Each frame the copy is laid flat at LandHight, shifted by OffsetZ, and it
 * fades as the original rises. OnDestroy removes the copy.
 */
using UnityEngine;

public class GameObjectShadow : MonoBehaviour
{
    protected GameObject mShadowObject;

	public float LandHight = -0.2f;
	public float OffsetZ = +0.2f;


    // Use this for initialization
    void Start()
    {
        //复制一个游戏物体，让它跟随此游戏物件，并加在上新的材质，在地上
        GameObject shadow = (GameObject)Instantiate(gameObject);
        shadow.name = "shadow......";
        // Sharing the parent lets Update copy the original's local coordinates directly.
        shadow.transform.parent = gameObject.transform.parent;

        Collider collider = shadow.GetComponent<Collider>();
        if (collider != null)
        {
            Destroy(collider);
        }
        Rigidbody rigidbody = shadow.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            Destroy(rigidbody);
        }

        DragObject dragObject = shadow.GetComponent<DragObject>();
        if (dragObject != null)
        {
            Destroy(dragObject);
        }

        Destroy(shadow.GetComponent<GameObjectShadow>());


        mShadowObject = shadow;
        mShadowObject.gameObject.renderer.material.shader = Shader.Find("LBShader/Unlit Transparent2");
        mShadowObject.gameObject.renderer.material.color = new Color(0,0,0,0.4f);
    }

    // Update is called once per frame
    void Update()
    {
        if (mShadowObject != null)
        {
			//设置阴影的本地坐标
			Vector3 pos;
			pos.y = LandHight;
			pos.x= gameObject.transform.localPosition.x;
			pos.z= gameObject.transform.localPosition.z + OffsetZ;
			mShadowObject.transform.localPosition = pos;
            // Adding 90 degrees on x turns the copy to lie on the ground while keeping the
            // original's rotation.
            mShadowObject.transform.localEulerAngles = gameObject.transform.localRotation.eulerAngles + new Vector3(90,0, 0);

			float alpha;
			float maxYError = 5;
			// The alpha falls off linearly with height. A height 2.5 above LandHight gives (1 -
			// 2.5/5) * 0.4 = 0.2, and heights of 5 or more give 0.
			alpha = Mathf.Abs(gameObject.transform.localPosition.y - LandHight);
			alpha = Mathf.Min(maxYError, alpha);
			mShadowObject.gameObject.renderer.material.color = new Color(0,0,0, (1-alpha/maxYError)*0.4f);
        }
    }

    void OnDestroy()
    {
        if (mShadowObject != null)
        {
            // The copy is a separate object, so it would otherwise remain after the original is
            // destroyed.
            Destroy(mShadowObject.gameObject);
            mShadowObject = null;
        }
    }
}
