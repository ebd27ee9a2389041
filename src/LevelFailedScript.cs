/*
 * Handles two fail cases for the object it sits on. While the level is not complete, entering a
 * trigger named exactly LevelFinish sets the shared failed and handbrake flags, plays a sound and
 * freezes the object's Rigidbody. Hitting a collider whose name contains Bounds zeroes the
 * object's motion and calls the UI game-end.
 */
using UnityEngine;

public class LevelFailedScript : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (!GlobalVariable.levelComp)
        {
            if (!other.gameObject.name.Contains("cp"))
            {
               if (other.gameObject.name.Equals("LevelFinish"))
                {
                    GlobalVariable.levelFailed = true;
                    GlobalVariable.isHandBrake = true;
                    GetComponent<AudioSource>().Play();
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    
                }
            }
        }
    }

    void OnCollisionEnter(Collision incoming)
    {
        if (incoming.collider.name.Contains("Bounds"))
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            Ace_IngameUiControl.Static.gameend();
        }
    }
}
