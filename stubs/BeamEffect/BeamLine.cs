// Replacement for BeamLine of the beam-effect asset: the beam line's own settings, which
// GetColor_BeamLine copies from the root's BeamParam. It draws nothing.
using UnityEngine;

public class BeamLine : MonoBehaviour
{
    public Color BeamColor = Color.white;
    public float StartSize = 0.5f;
    public float AnimationSpd = 0.1f;
    public float MaxLength = 16.0f;
}
