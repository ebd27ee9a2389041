/*
 * Once a second, checks whether the trail has been detached from its parent. Once it has, the
 * trail waits persistTime, fades the material's alpha to zero over fadeDuration by multiplying the
 * starting color, and then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkidTrail : MonoBehaviour
{

    [SerializeField]
    private float persistTime;

    [SerializeField]
    private float fadeDuration;

    float startAlpha;

    IEnumerator Start()
    {
        while (true)
        {
            // Wait 1 sec
            yield return new WaitForSeconds(1);
            if (transform.parent == null)
            {
                Color startCol = gameObject.GetComponent<Renderer>().material.color;
                yield return new WaitForSeconds(persistTime);

                float t = Time.time;
                while (Time.time < t + fadeDuration)
                {
                    // i runs from 0 to 1 across the fade, so halfway through, alpha is half its
                    // starting value.
                    float i = Mathf.InverseLerp(t, t + fadeDuration, Time.time);
                    gameObject.GetComponent<Renderer>().material.color = startCol * new Color(1, 1, 1, 1 - i);
                    yield return null;
                }

                Destroy(this.gameObject);
            }
        }
    }
}
