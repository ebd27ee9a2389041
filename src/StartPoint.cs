/*
 * Sits under the car and reacts when a collider named exactly Container enters its trigger: it
 * sends ResetCarStateToStart to its parent and spends one chance. Replay calls Reset through
 * Static.
 */
using UnityEngine;

public class Startpoint : MonoBehaviour
{
    public Transform StartPoin;
    public static Startpoint Static;

    void Start()
    {
        Static = this;
        StartPoin = GameObject.FindGameObjectWithTag("StartPoint").GetComponent<Transform>();
    }

    void OnTriggerEnter(Collider incoming)
    {
        if (incoming.name == "Container")
        {
            Reset();
            Ace_IngameUiControl.Static.chancesCount--;

        }
    }

    public void Reset()
    {
        transform.parent.SendMessage("ResetCarStateToStart", SendMessageOptions.DontRequireReceiver);

    }

}
