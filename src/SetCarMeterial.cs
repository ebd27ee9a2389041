/*
 * Applies the material saved for the selected vehicle to this object's mesh at startup.
 */
using UnityEngine;

public class SetCarMeterial  : MonoBehaviour {

	MeshRenderer mCar;
	public Material[] carMat;

	// Use this for initialization
	void Start () {
		int Index = PlayerPrefs.GetInt ("VehicleIndex", 0);
		// Each vehicle has its own key, e.g. index 2 reads "Material2".
		int cMat = PlayerPrefs.GetInt ("Material" + Index, 0);

		mCar = GetComponent<MeshRenderer> ();
		
		if (mCar) {
			// The saved index must lie within carMat's length.
			mCar.material = carMat [cMat];
		}
	}

}
