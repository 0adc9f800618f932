/*
 * Applies or releases the hand brake torque on all wheels, and shows the crash-fail panel when
 * this object collides.
 */
using UnityEngine;

public class BusControlScript : MonoBehaviour {

	public WheelCollider[] Wheels;
	public float HandBrakeTorque;
	public GameObject CrashFailPanel;

	void HandBrakeDown()
	{
		foreach (WheelCollider Wheel in Wheels)
			Wheel.brakeTorque = HandBrakeTorque;
	}

	void HandBrakeUp()
	{
		foreach (WheelCollider Wheel in Wheels)
			Wheel.brakeTorque = 0;
	}

	void OnCollisionEnter()
	{
		CrashFailPanel.SetActive(true);
	}
}
