/*
 * Plays a random clip each second on this object's Animation component.
 */
using UnityEngine;

public class PlayBikeAnimation : MonoBehaviour {
	string[] animation = {"Stnad", "Ride", "Right", "Left", "Back"};

	// Use this for initialization
	void Start () {
		InvokeRepeating ("changeAnimation", 1, 1);
	}
	
	void changeAnimation () {
		// Integer Range excludes the maximum, so this picks 0 to 4.
		int animClip = Random.Range (0, animation.Length);
		GetComponent<Animation>().Play(animation[animClip]);
	} 
}
