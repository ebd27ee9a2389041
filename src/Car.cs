/*
 * Drives the player car with four WheelColliders. Each FixedUpdate it reads InputController's axes
 * and applies a nitrous boost when the booster is held and Ace_IngameUiControl holds more than 0.1
 * energy. It also limits drive torque against speedLimit and sets the steer angle from a
 * speed-dependent curve. Collisions and triggers handle progress: CheckPoint triggers advance the
 * static checkPointCount, and Bounds contacts cost a chance and return the car to the last
 * checkpoint through ResetCarStateToStart. LevelFinish starts the finish sequence and disables
 * this component. Update only copies the wheel poses onto the tire meshes.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Car : MonoBehaviour
{
    /// <summary>
    /// Static is assigned in Start, and the static checkPointCount is zeroed there too, so each
    /// level load starts from the first checkpoint.
    /// </summary>
    public static Car Static = null;
    public float maxTorque = 50f;
    /// <summary>
    /// Only entries 0 and 1 are steered and given motor torque. All four are posed onto tireMeshes
    /// by matching index, so the two arrays must line up.
    /// </summary>
    public WheelCollider[] wheelColliders = new WheelCollider[4];
    public Transform[] tireMeshes = new Transform[4];
    public float brakeForce;
    public Transform centerOfMass;
    public ParticleSystem fire;
    public Rigidbody m_rigidBody;

    public float steer;
    public float accelerate;
    private float TargetCameraFov = 75f;
    public float carbreak = 1f;

    //BoosterController
    public bool doOnce = true;
    /// <summary>
    /// boostervalue is 2 while boosting and 1 otherwise, and it multiplies both motor torque and
    /// the steer angle.
    /// </summary>
    private int boostervalue;
    /// <summary>
    /// Above this forward speed, the driven wheels get reverse torque instead of drive.
    /// </summary>
    public float speedLimit;
    /// <summary>
    /// Extra forward acceleration is added each physics step while boosting. It uses
    /// ForceMode.Acceleration, so the body's mass does not affect it.
    /// </summary>
    [Range(0.01f, 0.1f)]
    public float speedBoostChange = 0.1f;

    private Quaternion originalRotation;
    private Camera carCam;
    private float originalCamFov;
    private float slowdown;

	public float carDotProduct;

	public float start;
	public float End;
	public float Lerpvalue;
	private float turnAngle;
	private float finalAngle;
	public AnimationCurve steerCurve;
    public bool limitApplied;
    /// <summary>
    /// checkPointCount indexes GameController.Static.checkPoints and is clamped to the array's last
    /// entry on reset.
    /// </summary>
    public static int checkPointCount;
    private float lastTimeIncrease;
    private bool checkedChances;


    private void Start()
    {
        m_rigidBody = GetComponent<Rigidbody>();
        // Rigidbody.centerOfMass is relative to the body's transform, so the marker's
        // localPosition only matches when the marker is a direct child.
        m_rigidBody.centerOfMass = centerOfMass.localPosition;
        Static = this;
        checkPointCount = 0;
 
        originalRotation = transform.rotation;
        carCam = Camera.main;
        originalCamFov = carCam.fieldOfView;
    }


    private void Update()
    {
        UpdateMeshesPositions();
    }

    void OnCollisionEnter(Collision incoming)
    {
        // doOnce latches the respawn so that a Bounds contact respawns the car only once. A
        // Container or StartingLocation contact, leaving a Container, or FallDowntoGround arms it
        // again. The placement at the Bounds object's first child is immediately replaced by
        // ResetCarStateToStart's move to the last checkpoint.
        if (incoming.collider.name.Contains("Bounds") && doOnce)
        {
            transform.position = incoming.collider.transform.GetChild(0).transform.position;
            transform.rotation = incoming.collider.transform.GetChild(0).transform.localRotation;
            m_rigidBody.velocity = Vector3.zero;
            m_rigidBody.angularVelocity = Vector3.zero;
            doOnce = false;
            // The chance is spent here directly, and FixedUpdate ends the game once the count
            // falls below zero.
            Ace_IngameUiControl.Static.chancesCount--;
            ResetCarStateToStart();
        }

        if (incoming.collider.name.Contains("Container") || incoming.collider.name.Contains("StartingLocation"))
        {
            doOnce = true;
        }
        else if (incoming.collider.name.Contains("LevelFinish"))
        {
            // Finish sequence: it stops the velocity, cuts motor torque, brakes every wheel at ten
            // times brakeForce, silences the engine pitch and the nitrous effects, and then
            // disables this component so FixedUpdate stops applying input.
            Ace_IngameUiControl.Static.GameFinishMenuActive();
            m_rigidBody.velocity = Vector3.zero;
            for (int i = 0; i < 4; i++)
            {
                wheelColliders[i].motorTorque = 0f;
                wheelColliders[i].brakeTorque = brakeForce * 10f;
            }
            SoundController.Static.pichvolume = 0f;
            fire.enableEmission = false;
            SoundController.Static.stopNitrousSound();
            enabled = false;

        }
        // This runs after every collision, setting the steer angle to a tenth of the raw axis.
        // FixedUpdate overwrites it on its next step while the component stays enabled.
        wheelColliders[0].steerAngle = InputController.Static.HorizontalAxis * 0.1f;
        wheelColliders[1].steerAngle = wheelColliders[0].steerAngle;

    }


    /// <summary>
    /// Zeroes motion, makes the body kinematic during the teleport and schedules FallDowntoGround
    /// 0.1 s later to restore physics. The checkpoint index is clamped to the array: with 3
    /// checkpoints and checkPointCount 5, index 2 is used. Nitrous is refilled to full.
    /// </summary>
    public void ResetCarStateToStart()
    {
        m_rigidBody.velocity = Vector3.zero;
        m_rigidBody.angularVelocity = Vector3.zero;
        doOnce = false;
        m_rigidBody.isKinematic = true;
        Invoke("FallDowntoGround", 0.1f);
        if (checkPointCount > GameController.Static.checkPoints.Length - 1) { checkPointCount = GameController.Static.checkPoints.Length - 1; }
        transform.position = GameController.Static.checkPoints[checkPointCount].position;
        transform.rotation = GameController.Static.checkPoints[checkPointCount].localRotation;
        Ace_IngameUiControl.Static.nitrousEnergy = 1;

    }
  
    void OnCollisionExit(Collision collisionInfo)
    {
        // Leaving a Container adds one point and re-arms the Bounds respawn latch.
        if (collisionInfo.collider.name.Contains("Container")) { Ace_IngameUiControl.Static.ingamescore++; doOnce = true; }
    }

    void OnTriggerEnter(Collider collider)
    {
        // Requiring more than one second since the last counted checkpoint stops a single crossing
        // from counting twice, and disabling the collider stops that checkpoint from ever counting
        // again.
        if (collider.name.Contains("CheckPoint") && Time.timeSinceLevelLoad - lastTimeIncrease > 1)
        {
            SoundController.Static.playSoundFromName("CheckPoint");
            checkPointCount++;
             collider.enabled = false;
            lastTimeIncrease = Time.timeSinceLevelLoad;
        }

    }
    private void FixedUpdate()
    {
        steer = InputController.Static.HorizontalAxis;
		accelerate = InputController.Static.VerticalAxis;

        
        // Boosting needs both the held button and energy above 0.1, and throttle is forced to full
        // while it lasts.
        if (InputController.Static.isbooster && Ace_IngameUiControl.Static.nitrousEnergy > 0.1f)
        {
            accelerate = 1;
            boostervalue = 2;


            m_rigidBody.AddForce(transform.forward * speedBoostChange, ForceMode.Acceleration);
            Ace_IngameUiControl.Static.ReduceNitrousEnergy();
            fire.enableEmission = true;
            SoundController.Static.playNitrousSound();
             // The camera field of view eases toward 75 while boosting, at a rate of 2 times
             // deltaTime. Otherwise it eases back to the value read at Start, at 3 times
             // deltaTime.
             carCam.fieldOfView = Mathf.Lerp(carCam.fieldOfView, TargetCameraFov, Time.deltaTime * 2);

        }
        else
        {
            fire.enableEmission = false;

            SoundController.Static.stopNitrousSound();
            boostervalue = 1;
          
            carCam.fieldOfView = Mathf.Lerp(carCam.fieldOfView, originalCamFov, Time.deltaTime * 3);

        }

       
        // This is the signed forward speed: positive when moving forward and negative in reverse.
        // It is also published as GlobalVariable.carSpeed.
        carDotProduct = Vector3.Dot(m_rigidBody.velocity, transform.forward);
        GlobalVariable.carSpeed = carDotProduct;

		Lerpvalue = carDotProduct;
		// The pitch input is clamped to -1 through 1. For example, full throttle at forward speed
		// 3 gives 1 × (1 + 1) = 2, which is clamped to 1.
		SoundController.Static.pichvolume = Mathf.Clamp( accelerate * (1 + carDotProduct / 3), -1, 1 );

        // The steer angle blends from start to End by steerCurve evaluated at the forward speed,
        // then scales by the axis and boostervalue. For example, if the curve returns 0.5 with
        // start 30 and End 10, turnAngle is 20, and full right while boosting gives 40.
        turnAngle = Mathf.Lerp(start, End, steerCurve.Evaluate(Lerpvalue));
		finalAngle =  steer * turnAngle * boostervalue;
		wheelColliders[0].steerAngle = finalAngle;
		wheelColliders[1].steerAngle = finalAngle;

		carDotProduct = Vector3.Dot(m_rigidBody.velocity, transform.forward);


        // Above speedLimit, the driven wheels get full reverse torque whatever the throttle, which
        // pulls the speed back down.
        for (int i = 0; i < 2; i++)
        {
			if (carDotProduct < speedLimit)
            { 
				wheelColliders[i].motorTorque = accelerate * maxTorque * boostervalue;
            }
			else { 

				wheelColliders[i].motorTorque = -1f * maxTorque * boostervalue;
					}
        }

        // In reverse, the body is yawed directly by a third of steer per step. If it is still
        // moving forward faster than 1 with wheel 0 grounded, velocity is zeroed. The next branch
        // adds a forward velocity change of 1 per step when throttle is above 0.1 and forward
        // speed is below 1.
        if (accelerate < 0f)
        {
            transform.Rotate(0, -steer / 3f, 0);
            if (carDotProduct > 1 && wheelColliders[0].isGrounded) {  m_rigidBody.velocity = Vector3.zero; }
           

        }
        else if (accelerate > 0.1f  && carDotProduct < 1f ) { m_rigidBody.AddForce(transform.forward, ForceMode.VelocityChange); } 
        else if (accelerate == 0)
        {
            // With zero throttle, the driven wheels coast with neither motor nor brake torque.
            for (int i = 0; i < 2; i++)
            {
                wheelColliders[i].motorTorque = 0;
                wheelColliders[i].brakeTorque = 0;
            }
        }


        // At full throttle and a forward speed under 1, the body is yawed directly by steer
        // degrees, so the car can turn while almost stopped.
        if (carDotProduct < 1 && accelerate == 1) { transform.Rotate(0, steer, 0); }

        // The checkedChances flag means gameend runs once instead of on every later physics step.
        if (Ace_IngameUiControl.Static.chancesCount < 0 && !checkedChances) {
            Ace_IngameUiControl.Static.gameend();
            m_rigidBody.velocity = Vector3.zero;
            checkedChances = true;
        }

    }



    void UpdateMeshesPositions()
    {
        for (int i = 0; i < 4; i++)
        {
            Quaternion quat;
            Vector3 position;
            wheelColliders[i].GetWorldPose(out position, out quat);
            tireMeshes[i].position = position;
            tireMeshes[i].rotation = quat;
        }
    }


    /// <summary>
    /// Restores physics after a reset, zeroes motor torque on all four wheels and re-arms the
    /// Bounds latch.
    /// </summary>
    void FallDowntoGround()
    {
        m_rigidBody.isKinematic = false;
        for (int i = 0; i < 4; i++)
        {
            wheelColliders[i].motorTorque = 0f;
            doOnce = true;
        }

    }

}
