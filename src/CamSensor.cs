using UnityEngine;

public class CamSensor : MonoBehaviour 
{
    Transform camTransform;
	Vector3 defAngle;

    void Start()
    {
        camTransform = transform;
        defAngle = camTransform.eulerAngles;
		// Starting pitch is lowered 3 degrees here and the 3 is added back in Update, so a flat
		// device keeps the original angle.
		defAngle.x -= 3;
    }

    void Update()
    {
        // Device tilt adds up to 7 degrees of pitch and 20 of yaw at full 1 g.
        float x2 = defAngle.x + (Input.acceleration.y * -7) + 3;
        float y2 = defAngle.y + (Input.acceleration.x * 20);
        Vector3 vec2 = new Vector3(x2, y2, defAngle.z);
        Quaternion qu2 = new Quaternion();
        qu2.eulerAngles = vec2;
        camTransform.localRotation = Quaternion.Lerp(camTransform.localRotation, qu2, Time.deltaTime * 10);
    }
}
