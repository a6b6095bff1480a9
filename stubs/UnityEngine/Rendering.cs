// Stand-in for Unity's rendering types (UnityEngine): Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer,
// MeshFilter, Material, Texture, Texture2D, RenderTexture, Sprite, Mesh, TextAsset; see README.
// Nothing is drawn: each keeps what is set on it.
using System.Text;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        /// <summary>
        /// Materials start as an empty array, so reading material on a fresh renderer creates and
        /// keeps a blank Material.
        /// </summary>
        private Material[] m_Materials = new Material[0];
        private int m_SortingOrder;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        /// <summary>As Unity: the first use makes the renderer's own copy of its shared material.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[] { new Material() };
                }
                else if (m_Materials[0] != null && !m_Materials[0].m_IsInstance)
                {
                    m_Materials[0] = new Material(m_Materials[0]) { m_IsInstance = true, name = m_Materials[0].name + " (Instance)" };
                }
                return m_Materials[0];
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        private Mesh m_SharedMesh;

        public Mesh sharedMesh { get { return m_SharedMesh; } set { m_SharedMesh = value; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_SharedMesh;

        public Mesh sharedMesh { get { return m_SharedMesh; } set { m_SharedMesh = value; } }
    }

    public class Material : Object
    {
        internal bool m_IsInstance;
        private Color m_Color = Color.white;
        private Texture m_MainTexture;
        /// <summary>
        /// Starts at -1, and the getter returns that value as stored; in Unity, -1 means "use the
        /// shader's queue", and the getter reports that queue instead.
        /// </summary>
        private int m_RenderQueue = -1;

        internal Material()
        {
        }

        internal Material(Material source)
        {
            m_Color = source.m_Color;
            m_MainTexture = source.m_MainTexture;
            m_RenderQueue = source.m_RenderQueue;
            name = source.name;
        }

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
        public int renderQueue { get { return m_RenderQueue; } set { m_RenderQueue = value; } }
    }

    public class Texture : Object
    {
        private int m_Width;
        private int m_Height;

        protected Texture()
        {
        }

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// Only this private constructor is declared, so new Texture2D(width, height), which Unity
        /// allows, does not compile here.
        /// </summary>
        private Texture2D()
        {
        }
    }

    public class RenderTexture : Texture
    {
        private int m_Depth;

        private RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            m_Depth = depth;
        }

        public int depth { get { return m_Depth; } set { m_Depth = value; } }
    }

    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }
    }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// Unity's Mesh has a public constructor; here it is private, so code cannot call new
        /// Mesh().
        /// </summary>
        private Mesh()
        {
        }
    }

    /// <summary>A text file under Resources (.txt, .json or .bytes).</summary>
    public class TextAsset : Object
    {
        private byte[] m_Bytes = new byte[0];

        private TextAsset()
        {
        }

        internal static TextAsset FromBytes(string name, byte[] bytes)
        {
            TextAsset t = new TextAsset();
            t.m_Bytes = bytes;
            t.name = name;
            return t;
        }

        public string text
        {
            get
            {
                int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
            }
        }

        public override string ToString() { return text; }
    }
}
