/*
 * Turns a held UI pointer into a shared throttle value that ramps within 0 to 1, or within -1 to 0
 * while braking, and picks rider animations from it and the car's speed. A boost meter drains
 * while boosting, pushing the player's rigidbody each physics step, and refills otherwise; each
 * boost ends itself after one second through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RCCUIController : MonoBehaviour ,IPointerDownHandler ,IPointerUpHandler 
{

	public float sensitivity = 5f;

	/// <summary>
	/// Static, so it is shared by every instance; at sensitivity 5 and 60 frames per second each
	/// frame moves it about 0.083, reaching full in 0.2 seconds.
	/// </summary>
	public static float input = 0f;
	public static bool pressing = false;


	private int speed = 1000;

	//BOAST

	public  static float boasterCounter = 10f;
	public bool isBoast = false;
	public GameObject player;
	public Image boasterSlider;
	public GameObject particle;
	public GameObject playerAnimation;

	// Use this for initialization
	void Start () 
	{
		

		input = 0f;
		pressing = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		
		pressing = true;
	}


	public void OnPointerUp(PointerEventData eventData)
	{
		
		pressing = false;
		GlobalVariable.isBrake = false;
	}




	void FixedUpdate()
	{
		if(isBoast)
		{
			
			if(boasterCounter > 0)
			{
				// Drains 10 per second, so a full meter empties in about the one second before
				// stopBoaster runs.
				boasterCounter -= Time.deltaTime * 10;
				// Scales the 0–10 counter to the image's 0–1 fill.
				boasterSlider.fillAmount = boasterCounter * 0.1f;
				player.GetComponent<Rigidbody>().AddForce(Vector3.back * 850f * 30f);
			}



		}
		else
		{
			
			if(boasterCounter <= 10)
			{
				// Refills at 5 per second, about two seconds from empty, and may end slightly
				// above 10.
				boasterCounter += Time.deltaTime * 5f;
				boasterSlider.fillAmount = boasterCounter * 0.1f;
			}
		}

	

	}


	

	
	// Update is called once per frame
	void Update () 
	{

		if(GlobalVariable.isBrake)
		{
			
			if(pressing == true)
			{
				input -= Time.deltaTime * sensitivity;
			}
			else
			{
				input += Time.deltaTime * sensitivity;
			}
			if (input > 0)
			{ 
				input = 0;
				
			}
			
			if(input < -1)
				input = -1;

		}
		else
		{
			if(pressing == true)
			{
				input += Time.deltaTime * sensitivity;
			}
			else
			{
				input -= Time.deltaTime * sensitivity;
			}
			if (input < 0)
				input = 0;
			
			if(input > 1)
				input = 1;

		}

		if(input >= 0.00f)
		{
			if(GlobalVariable.carSpeed < 5)
			{
				playerAnimation.GetComponent<Animation>().Play("Stnad");
			}
			else
			{
				playerAnimation.GetComponent<Animation>().Play("Ride");
			}
			
		}


	}


	public void isBrakeDown()
	{
		GlobalVariable.isBrake = true;
		playerAnimation.GetComponent<Animation>().Play("Back");
		pressing = true;

	}


	public void isBrakeUp()
	{
		GlobalVariable.isBrake = false;
		playerAnimation.GetComponent<Animation>().Play("Stnad");
		pressing = false;

	}


	//BOAST
	public void boastBtnDownScript()
	{
		// Boost starts only from a full meter.
		if(boasterCounter >= 10f)
		{
			isBoast = true;
			particle.SetActive(true);
			input = 1f;
			// The string must match the method name exactly.
			Invoke("stopBoaster", 1f);
		}
		

		
	}


	public void boastBtnUpScript()
	{
		isBoast = false;
		particle.SetActive(false);
		input = 0f;
		player.GetComponent<Rigidbody>().isKinematic = false;
	}


	void stopBoaster()
	{
		isBoast = false;
		particle.SetActive(false);
		input = 0f;
		player.GetComponent<Rigidbody>().isKinematic = false;
	}

}
