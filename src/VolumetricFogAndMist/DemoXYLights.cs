/*
 * Drives up to six fog point lights around attractionPos each frame, skipping missing ones, with
 * strong pull on x and y and weak pull on z.
 */
using UnityEngine;

namespace VolumetricFogAndMist {
    public class DemoXYLights : MonoBehaviour {
        /// <summary>
        /// Per-light velocities are kept between frames and start at zero.
        /// </summary>
        UnityEngine.Vector3[] fairyDirections = new Vector3[6];
        public UnityEngine.Vector3 attractionPos = new Vector3 (0, 0, -1);
        
        void Update ()
        {
            for (int k = 0; k < 6; k++) {
                GameObject plight = VolumetricFog.instance.GetPointLight (k);
                if (plight == null)
                    continue;
                plight.transform.position = plight.transform.position + fairyDirections [k];
                Vector3 pos = plight.transform.position;
                if (pos.x > attractionPos.x) {
                    fairyDirections [k].x -= 0.01f;
                } else {
                    fairyDirections [k].x += 0.01f;
                }
                if (pos.y > attractionPos.y) {
                    fairyDirections [k].y -= 0.01f;
                } else {
                    fairyDirections [k].y += 0.01f;
                }
                // The z pull is only 0.0001 per frame, aimed at one unit in front of
                // attractionPos.z, so depth drifts far slower than x and y, which pull by 0.01.
                if (pos.z > attractionPos.z-1) {
                    fairyDirections [k].z -= 0.0001f;
                } else {
                    fairyDirections [k].z += 0.0001f;
                }
            }
        }
    }
}
