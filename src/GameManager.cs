using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game: loads the player's data, saved as JSON in the persistent data path, and hands
/// it to the UI.
/// </summary>
public class GameManager : MonoBehaviorHelper<GameManager>
{
	#region Public Variables

	public PlayerData playerData;

	// Diamonds that the hack adds
	public int HackDiamonds = 1000;

	#endregion


	#region Private Variables

	string PlayerDataPath { get { return Path.Combine(Application.persistentDataPath, "PlayerData.json"); } }

	#endregion


	#region MonoBehaviour Methods

	void Awake()
	{
		// A new player has sound and vibration on and owns car 0
		playerData = File.Exists(PlayerDataPath)
			? JsonConvert.DeserializeObject<PlayerData>(File.ReadAllText(PlayerDataPath))
			: new PlayerData { SoundStatus = true, VibrationStatus = true, PurchasedCars = new List<int> { 0 } };
	}

	void Start()
	{
		UiManager.Instance.InitUi(playerData.SelectedCar, playerData.DiamondCount, playerData.SoundStatus, playerData.VibrationStatus);
		UiManager.Instance.UpdateBestScore(playerData.BestScore);
	}

	#endregion


	#region Public Methods

	public void StartTheGame()
	{
		UiManager.Instance.StartTheGame();
	}

	//Flip, save and return the sound status
	public bool UpdateSoundStatus()
	{
		playerData.SoundStatus = !playerData.SoundStatus;
		Save();
		return playerData.SoundStatus;
	}

	//Flip, save and return the vibration status
	public bool UpdateVibrationStatus()
	{
		playerData.VibrationStatus = !playerData.VibrationStatus;
		Save();
		return playerData.VibrationStatus;
	}

	/// <summary>
	/// Selects an owned car, or buys it when the diamonds cover its price. False when they don't.
	/// </summary>
	public bool PurchaseCar(int index, int price)
	{
		if (!playerData.PurchasedCars.Contains(index))
		{
			if (playerData.DiamondCount < price) { return false; }

			playerData.DiamondCount -= price;
			playerData.PurchasedCars.Add(index);
		}

		playerData.SelectedCar = index;
		SaveDiamonds();
		return true;
	}

	public void Hack()
	{
		playerData.DiamondCount += HackDiamonds;
		SaveDiamonds();
	}

	//Reload the scene
	public void Restart()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	#endregion


	#region Private Methods

	void Save()
	{
		File.WriteAllText(PlayerDataPath, JsonConvert.SerializeObject(playerData));
	}

	//Save and show the diamond count
	void SaveDiamonds()
	{
		Save();
		UiManager.Instance.UpdateDiamondCount(playerData.DiamondCount);
	}

	#endregion
}
