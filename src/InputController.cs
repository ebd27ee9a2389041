/*
 * Turns keyboard, on-screen buttons and, in joystick mode, the cross-platform Horizontal axis into
 * values that other scripts read through Static. Steering comes from TargetHorizontal, which the
 * setters put at -1, 0 or 1. VerticalAxis depends only on isBrakesOn: it is 1 unless Brake is
 * held, in which case it is -1. Button presses arrive as OnpointerDown.buttonDown and buttonUp
 * events keyed by the sender's string. These handlers are attached in OnEnable and removed in
 * OnDisable.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class InputController : MonoBehaviour
{
    public float HorizontalAxis ;
    public float VerticalAxis ;


    public static InputController Static;
    [SerializeField]
    private float AxisSpeed;

    [Range(-1f, 1f)]
    public float TargetHorizontal;
    [Range(-1f, 1f)]
    public float TargetVerical;

    public bool isBrakesOn;
    public bool isbooster;
    private bool isJoyStickMode;
    public bool isWingsActive;


    private void OnEnable()
    {

        // selectionMode defaults to 2, which means button mode; 1 turns on joystick mode and
        // halves AxisSpeed. The halving repeats on each enable, and any other stored value leaves
        // the mode unchanged.
        if (PlayerPrefs.GetInt("selectionMode", 2) == 1)

        {
            isJoyStickMode = true;
            AxisSpeed = AxisSpeed - AxisSpeed / 2;
        }
        else if (PlayerPrefs.GetInt("selectionMode", 2) == 2)
        {
            isJoyStickMode = false;
        }


        // The events are static, so subscribing on enable and unsubscribing on disable keeps them
        // from calling this component after it is disabled.
        OnpointerDown.buttonDown += onButtonDown;
        OnpointerDown.buttonUp += onButtonUp;
    }

    private void OnDisable()
    {
        OnpointerDown.buttonDown -= onButtonDown;
        OnpointerDown.buttonUp -= onButtonUp;
    }

    void onButtonDown(object obj, System.EventArgs args)
    {
        // The sender's ToString is the key, so names must match these literals exactly, including
        // the casing of "backWard".
        switch (obj.ToString())
        {
            
			case "Forward":
				SetVerticalAxisToOne ();
				break;

			case "backWard":
                    SetVerticalAxisToMinuesOne ();
                    break;

                case "Left":
					 SetHorizontalAxisToMinuesOne ();
                    break;

                case "Right":
					 SetHorizontalAxisToOne ();
                    break;

                // Brake sets isBrakesOn, which Update turns into a VerticalAxis of -1.
                case "Brake":
                    isBrakesOn = true;
					SetVerticalAxisToMinuesOne ();
                    break;

                // Exit loads build index 0.
                case "Exit":
                    Application.LoadLevel(0);
                    break;
                case "Wings":
                    isWingsActive = true;
                    break;

                case "Booster":
                    isbooster = true;
                    break;

            
        }
    }

    void onButtonUp(object obj, System.EventArgs args)
    {
        switch (obj.ToString())
        {
            // Releasing either button of a pair zeroes the whole axis. For example, holding Left,
            // then pressing and releasing Right, leaves steering at 0.
            case "Forward":
			case "backWard":
				SetVerticalAxisToZero ();
                    break;

            case "Left":
            case "Right":
                SetHorizontalAxisToZero();
                    break;

           
                case "Brake":
                    isBrakesOn = false;
                    break;
                case "Wings":


                isWingsActive = false;

                    break;

                case "Booster":
                  isbooster =false ;
                    break;

            
        }
    }



    void Start()
    {
        // Static is only assigned here, after OnEnable has already subscribed the handlers.
        Static = this;

    }

    private void Update()
    {
        Inputkeys();



        // In joystick mode the analog axis overrides keys and buttons every frame, reduced to its
        // sign: any positive value gives 1, any negative value gives -1, and exactly 0 gives 0.
        if (isJoyStickMode)
        {

        
			if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
			{
				SetHorizontalAxisToOne ();
			}
			else if (CrossPlatformInputManager.GetAxis("Horizontal") < 0) {

				SetHorizontalAxisToMinuesOne ();
			}
			else
			{
				SetHorizontalAxisToZero ();
			}


        }
			

        // TargetHorizontal is copied across unsmoothed.
        HorizontalAxis = TargetHorizontal ;

        // Forward drive is always requested, and only isBrakesOn reverses it.
        if ( !isBrakesOn)
        {
            VerticalAxis = 1;
        }
        else
        {
            VerticalAxis = - 1;
        }

    }

    public void SetVerticalAxisToOne (){
		TargetVerical = 1 ;
	}
	public void SetVerticalAxisToZero (){
		TargetVerical = 0 ;
	}
	public void SetVerticalAxisToMinuesOne (){
		TargetVerical = -1 ;
	}

	public void SetHorizontalAxisToOne (){
		TargetHorizontal = 1 ;
	}
	public void SetHorizontalAxisToMinuesOne (){
		TargetHorizontal = -1 ;
	}
	public void SetHorizontalAxisToZero (){
		TargetHorizontal = 0 ;
	}



    /// <summary>
    /// Arrow keys and WASD call the same setters as the buttons. Releasing one key zeroes its axis
    /// even while the opposite key is held.
    /// </summary>
    void Inputkeys()
    {

        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
        {
           	SetVerticalAxisToOne ();
		
        }

        if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W))
        {
			SetVerticalAxisToZero ();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
			SetVerticalAxisToMinuesOne ();
        }

        if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S))
        {
			SetVerticalAxisToZero ();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
        {
			SetHorizontalAxisToMinuesOne ();
        }

        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A))
        {
			SetHorizontalAxisToZero ();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
        {
			SetHorizontalAxisToOne ();
        }

        if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D))
        {
			SetHorizontalAxisToZero ();
        }

       
    }
}
