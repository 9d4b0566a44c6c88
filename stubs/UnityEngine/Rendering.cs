// The engine's stand-in: materials, shaders, renderers and meshes keep their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly List<string> s_Ids = new List<string>();
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        Shader() { }
        /// <summary>
        /// Every call returns a new Shader and never null. Unity returns null when no shader has
        /// that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name)
        {
            int i = s_Ids.IndexOf(name);
            if (i < 0) { s_Ids.Add(name); i = s_Ids.Count - 1; }
            return i;
        }
        internal static string IdName(int id) { return id >= 0 && id < s_Ids.Count ? s_Ids[id] : id.ToString(); }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST.offset", Vector2.zero); } set { m_Props["_MainTex_ST.offset"] = value; } }
        T Get<T>(string n, T d) { object v; return m_Props.TryGetValue(n, out v) && v is T ? (T)v : d; }
        /// <summary>
        /// This is true for _Color and _MainTex whatever the shader is. Unity answers from the
        /// properties the material's shader declares.
        /// </summary>
        public bool HasProperty(string n) { return m_Props.ContainsKey(n) || n == "_Color" || n == "_MainTex"; }
        public void SetColor(string n, Color v) { m_Props[n] = v; }
        public void SetColor(int id, Color v) { SetColor(Shader.IdName(id), v); }
        public Color GetColor(string n) { return Get(n, n == "_Color" ? Color.white : Color.clear); }
        public Color GetColor(int id) { return GetColor(Shader.IdName(id)); }
        public void SetFloat(string n, float v) { m_Props[n] = v; }
        public void SetFloat(int id, float v) { SetFloat(Shader.IdName(id), v); }
        public float GetFloat(string n) { return Get(n, 0f); }
        public float GetFloat(int id) { return GetFloat(Shader.IdName(id)); }
        public void SetTexture(string n, Texture v) { m_Props[n] = v; }
        public void SetTexture(int id, Texture v) { SetTexture(Shader.IdName(id), v); }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public void CopyPropertiesFromMaterial(Material mat)
        {
            m_Props = new Dictionary<string, object>(mat.m_Props);
            shader = mat.shader;
            renderQueue = mat.renderQueue;
        }
    }

    public abstract class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; m_Instanced = false; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])(value ?? new Material[0]).Clone(); m_Instanced = false; } }
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[] { new Material((Shader)null) { name = "Default-Material" } };
                Instance();
                return m_Materials[0];
            }
            set { sharedMaterial = value; }
        }
        public Material[] materials { get { Instance(); return (Material[])m_Materials.Clone(); } set { sharedMaterials = value; } }
        void Instance()
        {
            if (m_Instanced) return;
            m_Instanced = true;
            for (int i = 0; i < m_Materials.Length; i++)
                if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class Mesh : Object
    {
        public Mesh() { }
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Bounds bounds { get; set; }
        public void RecalculateBounds()
        {
            Vector3[] v = vertices;
            Bounds b = new Bounds(v.Length > 0 ? v[0] : Vector3.zero, Vector3.zero);
            foreach (Vector3 p in v) b.Encapsulate(p);
            bounds = b;
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// The first read returns the shared mesh itself, and makes an empty one if there is none.
        /// Unity instead gives the filter its own copy of the shared mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size) { }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Does nothing in this stub. Unity combines the static meshes under the root for batching.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
