/*
 * Clamps the vertical velocity of the object tagged Player to ±limit when rigidbodyfunction is
 * called, leaving the horizontal velocity unchanged.
 */
using UnityEngine;

public class CarTweek : MonoBehaviour
{
    private Rigidbody carRigidBody;
    public float limit=1f;

    void Start()
    {
       
        carRigidBody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
    }

    public void rigidbodyfunction()
    {
        carRigidBody.velocity = new Vector3(carRigidBody.velocity.x, Mathf.Clamp(carRigidBody.velocity.y, -limit, limit), carRigidBody.velocity.z);
    }
}
