/*
 * Tilts the camera by the device accelerometer, easing each frame from the rotation it held at
 * start.
 */
using UnityEngine;

public class CamSensor : MonoBehaviour 
{
    Transform camTransform;
	Vector3 defAngle;

    void Start()
    {
        camTransform = transform;
        defAngle = camTransform.eulerAngles;
		// The 3 taken off here is added back in Update, so the net pitch is the start pitch minus
		// 7 times acceleration.y.
		defAngle.x -= 3;
    }

    void Update()
    {
        // For example, acceleration (0.5, -0.5) gives a pitch 3.5 degrees above the start and a
        // yaw 10 degrees to the right.
        float pitch = defAngle.x + (Input.acceleration.y * -7) + 3;
        float yaw = defAngle.y + (Input.acceleration.x * 20);
        Vector3 angles = new Vector3(pitch, yaw, defAngle.z);
        Quaternion rotation = new Quaternion();
        rotation.eulerAngles = angles;
        // Eases toward the target rotation at ten times deltaTime each frame instead of jumping,
        // which smooths sensor noise.
        camTransform.localRotation = Quaternion.Lerp(camTransform.localRotation, rotation, Time.deltaTime * 10);
    }
}
