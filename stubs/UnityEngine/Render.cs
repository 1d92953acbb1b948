// Stand-in for the Unity engine (UnityEngine): the camera's screen and world conversions, and the
// renderers, meshes, lights, textures and sounds as plain values. Nothing is drawn; a sound
// played prints a line.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine
{
    /// <summary>A perspective camera with a vertical field of view, pixels counted from the bottom left.</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        /// <summary>
        /// Unity returns the first enabled camera tagged MainCamera; here a disabled Camera
        /// component can be returned.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// This is read-only here; Unity lets scripts set the camera's aspect.
        /// </summary>
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        float HalfHeight { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = HalfHeight;
            Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * h * aspect * p.z, (p.y / Screen.height * 2f - 1f) * h * p.z, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight;
            return new Vector3((local.x / (local.z * h * aspect) + 1f) / 2f * Screen.width, (local.y / (local.z * h) + 1f) / 2f * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1f));
            return new Ray(near, far - near);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        Material shared;
        bool ownCopy;

        public Rendering.ShadowCastingMode shadowCastingMode;

        public Material sharedMaterial { get { return shared; } set { shared = value; ownCopy = false; } }

        /// <summary>The renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                // Unity adds " (Instance)" to the name of the instanced copy; this copy keeps the
                // source's name.
                if (!ownCopy && shared != null) { shared = new Material(shared); ownCopy = true; }
                return shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        internal Mesh Copy()
        {
            return new Mesh { name = name, vertices = (Vector3[])vertices.Clone(), uv = (Vector2[])uv.Clone(), triangles = (int[])triangles.Clone() };
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh shared;
        bool ownCopy;

        public Mesh sharedMesh { get { return shared; } set { shared = value; ownCopy = false; } }

        /// <summary>The filter's own copy of its mesh, made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (!ownCopy) { shared = shared == null ? new Mesh() : shared.Copy(); ownCopy = true; }
                return shared;
            }
            set { sharedMesh = value; }
        }
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
        public float range = 10f;
        public Color color = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth;
        public float endWidth;

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public sealed class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startSize = 1f;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes the size from the PNG header; the pixels are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            // Any array of 24 or more bytes succeeds without a check of the signature. Unity's
            // LoadImage fails on data it cannot decode, and it reads JPG as well as PNG.
            if (data == null || data.Length < 24) return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip oneShot) { Host.Say("[sound] " + (oneShot == null ? "(no clip)" : oneShot.name)); }
    }
}
