// Stand-in for Unity's Camera (UnityEngine); see README.
// Keeps its settings; projects points for an orthographic camera (position and orthographicSize; rotation
// ignored) or a perspective one (fieldOfView) onto the fixed Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> s_All = new List<Camera>();

        private bool m_Orthographic;
        private float m_OrthographicSize = 5f;
        private float m_FieldOfView = 60f;
        private float m_NearClipPlane = 0.3f;
        private float m_FarClipPlane = 1000f;
        private float m_Depth;
        private int m_CullingMask = -1;
        private Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        private RenderTexture m_TargetTexture;

        internal override void OnAttached() { s_All.Add(this); }
        internal override void OnDetached() { s_All.Remove(this); }

        /// <summary>The first enabled camera on an active scene object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in s_All)
                {
                    GameObject go = c.m_GameObject;
                    if (!c.m_Destroyed && c.m_Enabled && go != null && go.m_InScene && !go.m_Destroyed && go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
        public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Half the visible height at the given distance in front of the camera.</summary>
        private float HalfHeight(float distance)
        {
            if (m_Orthographic)
            {
                return m_OrthographicSize;
            }
            return Math.Abs(distance) * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float distance = position.z - cam.z;
            float halfH = HalfHeight(distance);
            float halfW = halfH * aspect;
            float sx = ((position.x - cam.x) / (2f * halfW) + 0.5f) * Screen.width;
            float sy = ((position.y - cam.y) / (2f * halfH) + 0.5f) * Screen.height;
            return new Vector3(sx, sy, distance);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float halfH = HalfHeight(position.z);
            float halfW = halfH * aspect;
            float wx = cam.x + (position.x / Screen.width - 0.5f) * 2f * halfW;
            float wy = cam.y + (position.y / Screen.height - 0.5f) * 2f * halfH;
            return new Vector3(wx, wy, cam.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }
    }
}
