/*
 * Picks the player car from the saved vehicle index and hands its Rigidbody and Transform to the
 * speedometer. A nitrous boost and camera cycling are driven by public button methods. While
 * boosting, each physics step pushes the car and drains a gauge, which refills slowly otherwise.
 * The image shows the gauge as its fill. Other scripts reach this component through the static
 * Static field and read the static isStop flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class GameController : MonoBehaviour
{

    public static GameController Static = null;
    GameObject playerobject;
    float startPlayerCarPositionZ;
    public Transform[] checkPoints;
    public ParticleSystem fireParticle;
    public Image boaster;
    public GameObject[] cars;
    public GameObject[] control;
    public GameObject[] camPoints;
    int camIndex;
    bool isBooast;
    /// <summary>
    /// The gauge runs from 0 to 10, and the UI fill is a tenth of it, so 10 shows as full.
    /// </summary>
    float boostGauge = 10;
    int carIndex = 1;
    public static int cTime, bTime;
	bool checkedChances = false;

    public static bool isStop;

    void OnEnable()
    {
        Static = this;
        carIndex = PlayerPrefs.GetInt("VehicleIndex", 0);
        playerobject = cars[carIndex];
        startPlayerCarPositionZ = playerobject.transform.position.z;
        isStop = false;

        SpeedoMeter speedo = FindObjectOfType<SpeedoMeter>().GetComponent<SpeedoMeter>();
        speedo.carRigidBody = playerobject.GetComponent<Rigidbody>();
        speedo.carTransfom = playerobject.GetComponent<Transform>();
    }

    void FixedUpdate()
    {

        if (isBooast)
        {
            Rigidbody carRigidbody = playerobject.GetComponent<Rigidbody>();
            // The push is a constant force along world negative Z, applied on every physics step
            // while the boost lasts.
            carRigidbody.AddForce(Vector3.back * 24000f);
            if (boostGauge > 0)
                boostGauge -= Time.deltaTime * 12;
        }
        else 
        {
            if ((boostGauge * 0.1f) < 1)
                boostGauge += Time.deltaTime * 1f;
        }

        boaster.fillAmount = boostGauge * 0.1f;
    }
    public void booastCarDown()
    {
        // A boost can only start from a full gauge. It ends when the button is released or after
        // 0.8 seconds.
        if ((boostGauge * 0.1f) >= 1)
        {
            isBooast = true;
            Invoke("removeBooaster", 0.8f);
            SoundController.Static.playNitrousSound();
            var em = fireParticle.emission;
            em.enabled = true;
            playerobject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    
    void removeBooaster()
    {
        isBooast = false;
        SoundController.Static.stopNitrousSound();
        var em = fireParticle.emission;
        em.enabled = false;
        playerobject.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void booastCarUp()
    {
        isBooast = false;
        SoundController.Static.stopNitrousSound();
        var em = fireParticle.emission;
        em.enabled = false;
        playerobject.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void camBtnScript()
    {
        // Steps through the children of the current car's camera-point object and wraps from the
        // last child back to 0. With 3 children, presses go 1, 2, 0.
        if (camIndex < camPoints[carIndex].transform.childCount - 1)
        {
            camIndex++;
            GameObject cameraPoints = camPoints[carIndex];
            GlobalVariable.fellowCam = cameraPoints.transform.GetChild(camIndex).gameObject;
        }
        else
        {
            camIndex = 0;
            GameObject cameraPoints = camPoints[carIndex];
            GlobalVariable.fellowCam = cameraPoints.transform.GetChild(camIndex).gameObject;
        }
        // Saves the chosen camera index under the Camera key.
        PlayerPrefs.SetInt("Camera", camIndex);
    }
}
