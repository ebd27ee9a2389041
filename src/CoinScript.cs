/*
 * Spins a pickup and, when a Player-tagged collider enters, counts it once in the shared coin
 * total, with a sound and a brief effect.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class CoinScript : MonoBehaviour
{
    public GameObject blastPart;
    public int speed = 30;

    void Update()
    {
        transform.Rotate((Vector3.forward * Time.deltaTime) * speed);

    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.CompareTag("Player")) { return; }
        // Turning off the collider stops the same coin from being counted again while it waits for
        // its sound.
        GetComponent<Collider>().enabled = false;
        GetComponent<AudioSource>().Play();
        GlobalVariable.totCoin++;
        GameObject obj = Instantiate(blastPart, transform.position, transform.rotation);
        // The coin stays until its clip finishes, so the sound is not cut off. The effect is
        // removed after half a second.
        Destroy(gameObject, GetComponent<AudioSource>().clip.length);
        Destroy(obj, 0.5f);
    }
}
