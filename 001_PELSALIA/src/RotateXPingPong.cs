using UnityEngine;

public class RotateXPingPong : MonoBehaviour {

	private Quaternion startRot;
	public float tiltAngle = 30f;
	public float smooth = 2.0f;

	// Use this for initialization
	void Start () {
	
		startRot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
	
		Quaternion q = startRot;
		// The raw x component of the quaternion is written, not an angle in degrees.
		q.x = tiltAngle * Mathf.Sin(Time.time * smooth);

		transform.rotation = q;

	}

}
