/*
 * Paints the selected player's car with one of that player's materials and saves the choice; the
 * five color methods pass indices 0 to 4.
 */
using UnityEngine;

public class PaintScript : MonoBehaviour
{
	public CustomMaterial[] carMat;
	public MeshRenderer[] cars;

	public void setPaint (int matIndex){
		cars [Playerselection.PlayerIndex].material = carMat [Playerselection.PlayerIndex].cusMat [matIndex];
		// Saved per player, e.g. index 3 for player 2 under "Material2".
		PlayerPrefs.SetInt ("Material"+ Playerselection.PlayerIndex, matIndex);
	}

	public void  color1Sript(){
		setPaint (0);
	}
	public void  color2Sript(){
		setPaint (1);
	}
	public void  color3Sript(){
		setPaint (2);
	}
	public void  color4Sript(){
		setPaint (3);
	}
	public void  color5Sript(){
		setPaint (4);
	}

	[System.Serializable]
	public class CustomMaterial{
		public Material[] cusMat;
	}
}
