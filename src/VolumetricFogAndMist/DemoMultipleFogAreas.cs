/*
 * Creates fog areas near the camera on key presses: C adds a spherical cloud, B adds a box, and X
 * removes all fog areas.
 */
using UnityEngine;

namespace VolumetricFogAndMist {
    public class DemoMultipleFogAreas : MonoBehaviour {


	    void Update() {
            if (Input.GetKeyDown (KeyCode.C)) {
                CreateCloud ();
            } else if (Input.GetKeyDown (KeyCode.B)) {
                CreateBoxFog ();
            } else if (Input.GetKeyDown (KeyCode.X)) {
                VolumetricFog.RemoveAllFogAreas ();
            }
        }

        void CreateCloud() {
            // The position is 100 units ahead of the camera, jittered within a 50-unit sphere,
            // with y raised to at least 10.
            Vector3 pos = Camera.main.transform.position + Camera.main.transform.forward * 100 + Random.insideUnitSphere * 50;
            if (pos.y < 10)
                pos.y = 10;
            // The diameter falls between 85 and 135.
            float diameter = (Random.value * 50) + 85;
            VolumetricFog fog = VolumetricFog.CreateFogArea (pos, diameter, 16, 1);
            fog.color = new Color (0.6f, 0.57f, 0.5f, 1);
        }

        void CreateBoxFog() {
            Vector3 pos = Camera.main.transform.position + Camera.main.transform.forward * 100 + Random.insideUnitSphere * 50;
            if (pos.y < 10)
                pos.y = 10;
            // The box spans 35 to 85 units wide and deep and 15 to 25 units tall.
            Vector3 size = new Vector3 (Random.value * 50 + 35, Random.value * 10 + 15, Random.value * 50 + 35);
            VolumetricFog fog = VolumetricFog.CreateFogArea (pos, size);
            fog.color = new Color (0.6f, 0.57f, 0.5f, 1);
            fog.noiseScale = 2f;
        }
    }
}
