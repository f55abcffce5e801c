// Stand-in for the Unity engine: Camera, projecting the world onto the whole fixed-size screen.
// The camera looks down its transform's forward (z) axis; screen pixels start bottom left.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = false;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth = 0f;
        public int cullingMask = -1;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Half the view's height at the given distance in front of the camera.
        float HalfHeight(float distance)
        {
            if (orthographic)
                return orthographicSize;
            return distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        // Screen pixels (z = distance in front of the camera) to world.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            float w = h * aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            if (h == 0f)
                return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, local.z);
            float w = h * aspect;
            return new Vector3((local.x / w + 1f) * 0.5f * Screen.width, (local.y / h + 1f) * 0.5f * Screen.height, local.z);
        }

        // Ray from the near plane through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
                return new Ray(near, transform.rotation * Vector3.forward);
            return new Ray(near, near - transform.position);
        }
    }
}
