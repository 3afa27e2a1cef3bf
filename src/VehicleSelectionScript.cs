/*
 * Keeps the chosen level and vehicle in statics that outlive scene loads; Start loads the saved
 * PlayerData from DataManager, then SetLock shows a lock for each locked vehicle and shows the
 * coin total.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelectionScript : MonoBehaviour
{
	public static VehicleSelectionScript instance;
	public static int levelIndex;
	public static int vehicleIndex;
	public PlayerData data;
	public List<GameObject> vehicleLocks;
	public Text coinsText;

	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		data = DataManager.instance.Load();
		SetLock();
	}
	public void Save()
	{
		DataManager.instance.Save(data);
	}
	public void SetLock()
	{
		for (int i = 0; i < vehicleLocks.Count; i++)
		{
			vehicleLocks[i].SetActive(!data.vehiclesData[i].isUnlocked);
		}
		coinsText.text = data.totalEarning.ToString();
	}
}
