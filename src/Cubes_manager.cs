using UnityEngine;

/// <summary>
/// Counters of one block, raised by MouseHit, MouseHit_Hard and MouseHit_easy while it is aimed at.
/// </summary>
public class Cubes_manager : MonoBehaviour {
	public int exp_count;
	public int break_count;
}
