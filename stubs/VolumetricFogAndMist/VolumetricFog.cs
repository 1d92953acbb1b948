// Stand-in for VolumetricFogAndMist.VolumetricFog, the fog renderer that the demos in
// src/VolumetricFogAndMist drive. It renders nothing: it keeps the settings, the point lights set
// on it, and the fog areas added to the scene.
using System.Collections.Generic;
using UnityEngine;

namespace VolumetricFogAndMist
{
    public class VolumetricFog : MonoBehaviour
    {
        public bool fogBlur;
        public Color color = Color.white;
        public float noiseScale = 1f;
        public GameObject[] pointLights = new GameObject[0];
        public Vector3 areaSize;

        static readonly List<VolumetricFog> areas = new List<VolumetricFog>();

        /// <summary>The scene's own fog, not an area.</summary>
        public static VolumetricFog instance
        {
            get
            {
                foreach (GameObject g in UnityEngine.StandIn.Host.SceneObjects())
                {
                    VolumetricFog fog = g.GetComponent<VolumetricFog>();
                    if (fog != null && !areas.Contains(fog)) return fog;
                }
                return null;
            }
        }

        public static IReadOnlyList<VolumetricFog> FogAreas { get { areas.RemoveAll(a => a == null); return areas; } }

        public GameObject GetPointLight(int k) { return k < pointLights.Length ? pointLights[k] : null; }

        /// <summary>A round area of the given radius and height.</summary>
        public static VolumetricFog CreateFogArea(Vector3 position, float radius, float height, float falloff)
        {
            return Area("Fog Area Sphere", position, new Vector3(radius * 2, height, radius * 2));
        }

        public static VolumetricFog CreateFogArea(Vector3 position, Vector3 boxSize)
        {
            return Area("Fog Area Box", position, boxSize);
        }

        static VolumetricFog Area(string name, Vector3 position, Vector3 size)
        {
            GameObject g = new GameObject(name);
            g.transform.position = position;
            VolumetricFog fog = g.AddComponent<VolumetricFog>();
            fog.areaSize = size;
            areas.Add(fog);
            return fog;
        }

        public static void RemoveAllFogAreas()
        {
            foreach (VolumetricFog area in FogAreas) Destroy(area.gameObject);
            areas.Clear();
        }
    }
}
