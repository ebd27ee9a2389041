/*
 * Handles effects tied to the car's height and contacts. A 5-unit downward raycast sets carInAir:
 * while airborne the door animation opens, and over ground it is closed at most once every 1.5 s.
 * Each frame the rotation is slerped toward upright, keeping only the yaw. Collisions play a hit
 * sound and spawn particles at every contact point, throttled to once per 0.5 s.
 */
using UnityEngine;

public class CarRayControl : MonoBehaviour
{

    public GameObject car;
    public bool carInAir;
    private Rigidbody rigidbody;
    public Animator Playeranimator;
    public float minx;
    public float maxX;
    private float movementonAir;
    public GameObject hitParticlePrefab;

    private Car carControl;
    private float moveHorizontal;
    private float lastOpenTime;
    private float lastHitSoundTime;

    private void Start()
    {
        rigidbody = GetComponent<Rigidbody>();

        SoundController.Static.playSoundFromName("start");
        carControl = GetComponent<Car>();
    }


    void OnCollisionEnter(Collision info) {


        // The 0.5 s throttle covers both the sound and the particles, and a Finish contact still
        // plays the sound but spawns no particles.
        if (Time.timeSinceLevelLoad - lastHitSoundTime > 0.5f)
        {
            SoundController.Static.playSoundFromName("carHit");
            lastHitSoundTime = Time.timeSinceLevelLoad;

            if (info.collider.name.Contains("Finish"))
            {
                return;
            }
            
            foreach (ContactPoint contact in info.contacts)
            {
                // Each spawned effect is destroyed after 2 seconds.
                var obj = Instantiate(hitParticlePrefab, contact.point, Quaternion.identity);
                Destroy(obj, 2);
            }
        }
    }
    private void Update()
    {
        movementonAir = InputController.Static.HorizontalAxis;

        // AirMovement and Door Open Control By Ray
        RaycastHit hit;

        if (Physics.Raycast(transform.position, Vector3.down, out hit, 5))
        {
            carInAir = false;
            if (Time.timeSinceLevelLoad - lastOpenTime > 1.5f) {
                Playeranimator.SetBool("doorState", false);
                lastOpenTime = Time.timeSinceLevelLoad;
            }

        }
        else
        {
            carInAir = true;
            Playeranimator.SetBool("doorState", true);
            lastOpenTime = Time.timeSinceLevelLoad;
        }
        // While airborne with wheel 0 off the ground, pitch and roll are slerped 31% of the way
        // toward zero each frame.
        if (carInAir && !carControl.wheelColliders[0].isGrounded)
        {
            Quaternion target = Quaternion.Euler(0, transform.eulerAngles.y, 0);
            rigidbody.rotation = Quaternion.Slerp(transform.rotation, target, 0.31f);

        }

        // On the ground the same levelling runs at 30% per frame.
        if (!carInAir)
        {
            moveHorizontal = InputController.Static.HorizontalAxis;
            Quaternion target = Quaternion.Euler(0, transform.eulerAngles.y, 0);
            rigidbody.rotation = Quaternion.Slerp(transform.rotation, target, 0.3f);
        }



    }



}
