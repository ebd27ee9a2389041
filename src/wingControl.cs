/*
 * Eases this object's local rotation each frame toward targetRotationAngle while InputController
 * reports the Wings button held, and back toward originalRotationAngle otherwise.
 */
using UnityEngine;

public class wingControl : MonoBehaviour
{
    public Vector3 targetRotationAngle;
    public Vector3 originalRotationAngle;
    public bool liftWings;
    void OnEnable()
    {

    }

    public float liftSpeed=2f;
    // Update is called once per frame
    void Update()
    {
        liftWings = InputController.Static.isWingsActive;
        if (liftWings)
        {
            // The slerp factor is deltaTime × liftSpeed. At 60 fps with liftSpeed 2 that is about
            // 0.033 of the remaining angle per frame, so the wing slows as it nears its target and
            // never quite reaches it.
            Quaternion target = Quaternion.Euler(targetRotationAngle.x, targetRotationAngle.y, targetRotationAngle.z);

            // Dampen towards the target rotation
            Quaternion result = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * liftSpeed);

            transform.localRotation = result;
        }
        else {

            Quaternion target = Quaternion.Euler(originalRotationAngle.x, originalRotationAngle.y, originalRotationAngle.z);

            // Dampen towards the target rotation
            Quaternion result = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * liftSpeed);

            transform.localRotation = result;
        }
    }
}
