// The host, the engine's part and no more: registers the build's scenes with their objects wired
// as the inspector would, loads scene 0 and runs three seconds of frames at 60 a second.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	#region Scenes

	// Scene 0 is the game, scene 1 is empty
	public static void RegisterScenes()
	{
		Engine.scenes.Clear();
		Engine.scenes.Add(GameScene);
		Engine.scenes.Add(() => { });
	}

	static void GameScene()
	{
		// Every object field of UiManager holds an object named after it; the panels start inactive
		UiManager ui = new GameObject("UiManager").AddComponent<UiManager>();
		foreach (FieldInfo field in typeof(UiManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (field.FieldType == typeof(Sprite)) { field.SetValue(ui, new Sprite { name = field.Name }); }
			else if (typeof(Object).IsAssignableFrom(field.FieldType))
			{
				GameObject go = new GameObject(field.Name);
				go.SetActive(!field.Name.EndsWith("_Panel"));
				field.SetValue(ui, field.FieldType == typeof(GameObject) ? go : go.AddComponent(field.FieldType));
			}
		}
		ui.Warp_Particle.AddComponent<WarpSpeed>();

		int[] prices = { 0, 250, 500, 1000 };
		ui.Cars = Array.ConvertAll(prices, price => new ShopCarData { CarId = "Car" + price, CarPrice = price, CarObj = new GameObject("Car" + price) });
		foreach (ShopCarData car in ui.Cars) { car.CarObj.SetActive(false); }

		new GameObject("Flash").AddComponent<Flash>().Flash_Img = new GameObject("Flash_Img").AddComponent<Image>();
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("LevelManager").AddComponent<LevelManager>();
		new GameObject("AnalyticsManager").AddComponent<AnalyticsManager>();
		new GameObject("AdsManager").AddComponent<AdsManager>();
		new GameObject("PurchaseManager").AddComponent<PurchaseManager>();
		new GameObject("BackDoor").AddComponent<BackDoor>();
	}

	#endregion


	#region Main

	// Prints each scene that starts with its active objects, and their text where they have one
	static void Main()
	{
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CarGame")).FullName;
		RegisterScenes();
		Engine.Load(0);

		int shown = -1;
		for (int frame = 0; frame < 180; frame++)
		{
			Engine.Frame();
			if (SceneManager.GetActiveScene().buildIndex == shown) { continue; }

			shown = SceneManager.GetActiveScene().buildIndex;
			Console.WriteLine("Scene " + shown + " started:");
			foreach (Transform transform in Object.FindObjectsOfType(typeof(Transform)))
			{
				Text text = transform.GetComponent<Text>();
				Console.WriteLine("  " + transform.name + (text != null ? ": " + text.text : ""));
			}
		}
	}

	#endregion
}
