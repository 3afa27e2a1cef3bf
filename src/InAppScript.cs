/*
 * Holds a pending coin amount in a static field, set by PurchaseFuncctoin before a purchase
 * completes. On success it sets the "INapp" flag that PauseMenuScript checks before showing ads,
 * adds the coins to the saved total through VehicleSelectionScript, saves, and refreshes the
 * locks.
 */
using UnityEngine;

public class InAppScript : MonoBehaviour {
	static int amountToAdd;
	public GameObject purchaseSuccessFullDialog;
	public GameObject purchaseFailedDialog;

	public void PurchaseFuncctoin(int Amount)
	{
		amountToAdd=Amount;
		
	
	}
	public void PurcahseSuccesful()
	{
		PlayerPrefs.SetInt("INapp",1);
		VehicleSelectionScript.instance.data.totalEarning += amountToAdd;
		VehicleSelectionScript.instance.Save();
		 VehicleSelectionScript.instance.SetLock();
	}
	public void PurchaseFialed()
	{
		purchaseFailedDialog.SetActive(true);
	}
}
