/*
 * At start, turns on shadow casting for the object named Elephant; each frame, pressing T toggles
 * fog blur on the shared VolumetricFog instance.
 */
using UnityEngine;

namespace VolumetricFogAndMist {
    public class DemoDepthBlur : MonoBehaviour {

        void Start() {
            GameObject elephant = GameObject.Find ("Elephant");
            elephant.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        void Update () {
            VolumetricFog v = VolumetricFog.instance;

            // Disable/Enable Fog Blur on T
            if (Input.GetKeyDown (KeyCode.T)) {
                v.fogBlur = !v.fogBlur;
            }
        }
    }
}
