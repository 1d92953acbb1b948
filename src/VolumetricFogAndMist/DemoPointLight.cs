/*
 * Moves up to six point lights of the VolumetricFog instance each frame, accelerating each toward
 * attractionPos so that they swing back and forth around it; missing lights are skipped.
 */
using UnityEngine;

namespace VolumetricFogAndMist {
    public class DemoPointLight : MonoBehaviour {

	    /// <summary>
	    /// Per-light velocities persist across frames and start at zero.
	    /// </summary>
	    UnityEngine.Vector3[] fairyDirections = new Vector3[6];
        public UnityEngine.Vector3 attractionPos = new Vector3(-58, 3, -19);

        void Update () {
            for (int k = 0; k < 6; k++) {
                GameObject plight = VolumetricFog.instance.GetPointLight (k);
                if (plight == null)
                    continue;
                // The velocity is applied before it is adjusted, so each change shows on the next
                // frame; x and z pull by 0.01 per frame, while y pulls only 0.001 toward one unit
                // above attractionPos.y.
                plight.transform.position = plight.transform.position + fairyDirections [k];
                Vector3 pos = plight.transform.position;
                if (pos.x > attractionPos.x) {
                    fairyDirections [k].x -= 0.01f;
                } else {
                    fairyDirections [k].x += 0.01f;
                }
                if (pos.y > attractionPos.y+1) {
                    fairyDirections [k].y -= 0.001f;
                } else {
                    fairyDirections [k].y += 0.001f;
                }
                if (pos.z > attractionPos.z) {
                    fairyDirections [k].z -= 0.01f;
                } else {
                    fairyDirections [k].z += 0.01f;
                }
            }
        }
    }
}
