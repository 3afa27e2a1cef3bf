using UnityEngine;

public class InAppScript : MonoBehaviour {
	static int amontToAdd;
	public GameObject purchaseSuccessFullDialog;
	public GameObject purchaseFailedDialog;

	public void PurchaseFuncctoin(int Amount)
	{
		amontToAdd=Amount;
		
	
	}
	public void PurcahseSuccesful()
	{
		PlayerPrefs.SetInt("INapp",1);
		VehicleSelectionScript.instance.data.totalEarning += amontToAdd;
		VehicleSelectionScript.instance.Save();
		 VehicleSelectionScript.instance.SetLock();
	}
	public void PurchaseFialed()
	{
		purchaseFailedDialog.SetActive(true);
	}
}
