/*
 * When a Player-tagged collider reaches the line, it silences the pitch, nitrous and background
 * audio, plays the finish clip, shows the level-complete object and sets the static stop flag. One
 * second later it opens the finish menu and destroys itself.
 */
using UnityEngine;

public class FinishLineScript : MonoBehaviour
{
    public GameObject levelComp;
    public AudioClip clip;
	
	void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Player"))
        {
            SoundController.Static.pichvolume=0;
            SoundController.Static.stopNitrousSound();
            SoundController.Static.stopBgSound();
			GetComponent<AudioSource> ().PlayOneShot (clip);

            levelComp.SetActive(true);
            GameController.isStop = true;
            Invoke("freezPlayer", 1f);
        }
		
    }

    void freezPlayer()
    {
        Ace_IngameUiControl.Static.GameFinishMenuActive();
        Destroy(gameObject);
        enabled=false;
    }
}
