// Replacement for BeamParam of the beam-effect asset the shot scripts come from: the beam's
// settings on the root of a shot, read by GetColor_BeamLine, GetColor_Flash, GetColor_Particle
// and set by GetUI.
using UnityEngine;

public class BeamParam : MonoBehaviour
{
    public Color BeamColor = Color.white;
    public float Scale = 1.0f;
    public float AnimationSpd = 0.1f;
    public float MaxLength = 16.0f;
}
