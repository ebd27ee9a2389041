/*
 * Rotates the needle around Z by forward speed times speedMutlipler. Reverse speed is clamped to
 * 0, and the top is clamped to 62 or 63 because the integer Random.Range(0, 2) adds 0 or 1.
 */
using UnityEngine;

public class SpeedoMeter : MonoBehaviour
{
    public Transform needle;
    [SerializeField]
    private float speedMutlipler;
    [SerializeField]
    private float carGoingspeed;

    public Rigidbody carRigidBody;
    public Transform carTransfom;

    void UpdateSpeedoMeter()
    {
        carGoingspeed = Vector3.Dot(carRigidBody.velocity, carRigidBody.transform.forward);

        carGoingspeed = Mathf.Clamp(carGoingspeed, 0f, 62 + Random.Range(0, 2));

        needle.rotation = Quaternion.Euler(0, 0, -carGoingspeed * speedMutlipler+ Random.Range(0,1));


    }

    private void Update()
    {
        UpdateSpeedoMeter();
    }

}
