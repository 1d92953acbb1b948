using UnityEngine;

/// <summary>
/// The shooter on GeroShooter: while the crosshair is locked on a target, the target's break count
/// rises, and at its break time the target pops with an effect and a shot, and counts as a hit.
/// </summary>
public class MultiShooter : MonoBehaviour {
	public GameObject Shot;
	public GameObject Det;

	void FixedUpdate () {
		if (MouseTgt.lock_flag == false || MouseTgt.target == null) {
			return;
		}
		Target_Manager target_manager = MouseTgt.target.GetComponentInParent<Target_Manager> ();
		if (target_manager == null) {
			return;
		}

		target_manager.target_BreakCount += Time.deltaTime;
		if (target_manager.target_BreakCount >= target_manager.target_BreakTime) {
			Vector3 pos = MouseTgt.target.transform.position;
			GameObject go = Instantiate (Det.gameObject, pos, Quaternion.identity);
			Destroy (go.gameObject, 1.0f);
			// The shot's BasicBullet touches the target, sends "9" and removes itself.
			Instantiate (Shot.gameObject, pos, Quaternion.identity);
			Destroy (MouseTgt.target.transform.root.gameObject);
			// Destroy waits for the frame's end; the count starts over so that a second physics
			// step in the same frame does not pop the target again.
			target_manager.target_BreakCount = 0;
			Manager.destroy_count += 1;
			// Each target counts 2, as in Create_Target and ball_F.
			Manager.target_count -= 2;
		}
	}
}
