// Stand-in for Unity's rendering types (Camera, Renderer, Material, Sprite, RectTransform, CanvasGroup, GUILayout): they keep state, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; floats = new Dictionary<string, float>(source.floats); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        bool m_OwnMaterial;
        public bool enabled = true;
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; m_OwnMaterial = false; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); m_OwnMaterial = false; } }
        // Reading material gives this renderer its own copy of the shared one, as in Unity.
        public Material material
        {
            get
            {
                if (!m_OwnMaterial) { Material m = sharedMaterial; sharedMaterial = m == null ? new Material() : new Material(m); m_OwnMaterial = true; }
                return m_Materials[0];
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }
    public class Cubemap : Object { }

    public static class RenderSettings
    {
        public static Cubemap customReflection;
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta;
        // Anchors and pivot are taken as centred, so the anchored position is the local position.
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
    }
}
