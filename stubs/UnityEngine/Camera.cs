// Stand-in for Unity's Camera (UnityEngine); see README.
// Keeps its settings; projects points as an orthographic camera (position and orthographicSize; rotation
// ignored) onto the fixed Screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> s_All = new List<Camera>();

        private bool m_Orthographic;
        private float m_OrthographicSize = 5f;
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
        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

        /// <summary>
        /// Read-only here and always the screen's ratio, while Unity's aspect can also be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// Keeps this orthographic mapping even when orthographic is false, where Unity projects in
        /// perspective.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float distance = position.z - cam.z;
            float halfH = m_OrthographicSize;
            float halfW = halfH * aspect;
            float sx = ((position.x - cam.x) / (2f * halfW) + 0.5f) * Screen.width;
            float sy = ((position.y - cam.y) / (2f * halfH) + 0.5f) * Screen.height;
            return new Vector3(sx, sy, distance);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float halfH = m_OrthographicSize;
            float halfW = halfH * aspect;
            float wx = cam.x + (position.x / Screen.width - 0.5f) * 2f * halfW;
            float wy = cam.y + (position.y / Screen.height - 0.5f) * 2f * halfH;
            return new Vector3(wx, wy, cam.z + position.z);
        }
    }
}
