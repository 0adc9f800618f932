/*
 * Performs the same wheel sync as Bus2TireRotation, but every spin is negated, so all four meshes
 * turn the other way about local X.
 */
using UnityEngine;

public class BusTireRotation : MonoBehaviour {

	public WheelCollider FLW;
	public WheelCollider FRW;
	public WheelCollider RLW;
	public WheelCollider RRW;
	
	public GameObject FL;
	public GameObject FR;
	public GameObject RL;
	public GameObject RR;
	
	public float RotationFactor;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Yaw is half the collider's steer angle minus the mesh's current Z: a 30° steer with Z at
		// 0 gives 15°.
		FL.transform.localEulerAngles = new Vector3(FL.transform.localEulerAngles.x, FLW.steerAngle * 0.5f - FL.transform.localEulerAngles.z, FL.transform.localEulerAngles.z);
        FR.transform.localEulerAngles = new Vector3(FR.transform.localEulerAngles.x, FRW.steerAngle * 0.5f - FR.transform.localEulerAngles.z, FR.transform.localEulerAngles.z);  
       	 
        FL.transform.Rotate(FLW.rpm * -1f / 60f * 360f * Time.deltaTime * RotationFactor, 0, 0);
		FR.transform.Rotate(FRW.rpm * -1f / 60f * 360f * Time.deltaTime * RotationFactor, 0, 0);
		RL.transform.Rotate(RLW.rpm * -1f / 60f * 360f * Time.deltaTime * RotationFactor, 0, 0);
		RR.transform.Rotate(RRW.rpm * -1f / 60f * 360f * Time.deltaTime * RotationFactor, 0, 0);
	}
}
