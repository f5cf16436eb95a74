using UnityEngine;

public class DollarRotation : MonoBehaviour {
	public  float rotSpeed;

	// Update is called once per frame
	void Update () {
		// The z angle sweeps from 0 to 50 degrees and back, at rotSpeed degrees per second.
		transform.rotation = Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, Mathf.PingPong(Time.time * rotSpeed,50));
	}
}
