/*
 * Each frame, orbits this object around the target's position about the world up axis at a steady
 * angular speed.
 */
using UnityEngine;

public class RotatingArround1 : MonoBehaviour
{
    public float touchXDistance;
    /// <summary>
    /// Degrees per second of orbit around the target.
    /// </summary>
    public float RotationSpeed = 2f;
    public float touchSpeed = 2f;
    public float MinRotationSpeed = 100;
    public float CarDecrementSpeed = 10;
    public float MaxRotationSpeed = 500;
    public GameObject target;

    public Vector2 touchDeltaPosition;
    public Vector2 touchDeltaPositionWindowPercentage;
    public Vector3 pos;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the speed independent of frame rate, so at 2 and 60 fps each
        // frame turns about 0.033 degrees; target must be set before Update runs.
        transform.RotateAround(target.transform.position, Vector3.up, RotationSpeed * Time.deltaTime);
    }
}
