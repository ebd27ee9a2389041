/*
 * Reports whether any of the four wheels is off the ground and hides skid marks while airborne.
 * After a long enough airborne stretch it moves the parent object to the transform tagged
 * StartPoint. timeTicks grows by 0.3 per frame, so 334 consecutive airborne frames trigger the
 * move, which makes the delay depend on frame rate.
 */
using UnityEngine;

public class IsWheelsOnGround : MonoBehaviour
{
    public WheelCollider[] colliders;
    public bool carInAir;
    private float timeTicks;
    public Transform StartPoin;
    public GameObject Skidmarks;
    private bool isstartpointonce;

    private void Start()
    {
        StartPoin = GameObject.FindGameObjectWithTag("StartPoint").GetComponent<Transform>();
    }


    void Update()
    {
        

        if (colliders[0].isGrounded == false || colliders[1].isGrounded == false || colliders[2].isGrounded == false || colliders[3].isGrounded == false)
        {
           
            carInAir = true;
            timeTicks += 0.3f;
            Skidmarks.SetActive(false);
        }
        else
        {
            carInAir = false;
            timeTicks = 0f;
            Skidmarks.SetActive(true);
        }
        if (timeTicks > 100f)
        {

            isstartpointonce = true;

        }

        if (isstartpointonce )
        {
           
                transform.parent.position = StartPoin.position;
                transform.parent.rotation = StartPoin.localRotation;

                isstartpointonce = false;

        }
    }
}
