/*
 * Drives the game's screen flow. InitUi shows the menu, applies the saved car, diamond, sound and
 * vibration state, and wires every button. Each click handler forwards to GameManager, AdsManager
 * or PurchaseManager, logs an analytics event and switches panels through OpenPanel. Gameplay
 * comes back in through StartTheGame, ContinueTheGame, ShowSuccessPanel and ShowGameOverPanel, and
 * each of these pairs a panel with a header and menu-button visibility. The shop keeps two
 * indices, the car in use and the car being browsed, and Update animates the progress bar fill
 * toward the last value passed to UpdateProgressBar.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UiManager : SceneUi<UiManager>
{
	#region Public Variables

	[Header("# CountDown Panel #")]
	public GameObject Countdown_Panel;

	[Header("# Menu Buttons #")]
	public GameObject MenuButtons_Obj;

	[Header("# Header #")]
	public GameObject Header_Obj;
	public GameObject Warp_Particle;
	[Space(5)]
	public Text CurrentScore_Txt;
	public Image CurrentLevel_Img;
	public Text CurrentLevel_Txt;
	public Image NextLevel_Img;
	public Text NextLevel_Txt;
	public Image ProgressBar_Img;

	[Header("# Menu Panel #")]
	public GameObject Menu_Panel;
	public Button TapToStart_Btn;
	[Space(5)]
	public Text Diamond_Txt;
	public Text BestScore_Txt;
	public Button Sound_Btn;
	public Image Sound_Img;
	public Button Vibration_Btn;
	public Image Vibration_Img;
	public Button Shop_Btn;
	public Button NoAds_Btn;
	public Button NoAdsBuy_Btn;
	public Button NoAdsRestore_Btn;
	public Animator NoAdsBtn_Anim;

	[Header("# Menu - Required Sprites #")]
	public Sprite SoundOn_sprite;
	public Sprite SoundOff_sprite;
	public Sprite VibrationOn_sprite;
	public Sprite VibrationOff_sprite;

	[Header("# Success Panel #")]
	public GameObject Success_Panel;
	[Space(5)]
	public Text SuccessLevel_Txt;
	public Button NextLevel_Btn;

	[Header("# Game Over Panel #")]
	public GameObject GameOver_Panel;
	[Space(5)]
	public Text ProgressAmount_Txt;
	public Button Continue_Btn;
	public Button Restart_Btn;

	[Header("# Shop Panel #")]
	public GameObject Shop_Panel;
	[Space(5)]
	public Button ShopBack_Btn;
	public Text ShopPrice_Txt;
	public Button ShopNext_Btn;
	public Button ShopPrevious_Btn;
	public Button SelectCar_Btn;
	public Text SelectCar_Txt;
	public Animator ShopCarAnim;
	[Space(5)]
	public ShopCarData[] Cars;

	/// <summary>
	/// Wired to HackDiamond in InitUi; every fifth click calls GameManager.Hack.
	/// </summary>
	public Button HackDiamond_Btn;

	#endregion


	#region Private Variables

	/// <summary>
	/// Click count for HackDiamond, reset to 0 each time it reaches 5.
	/// </summary>
	int _hack = 0;

	/// <summary>
	/// Car model currently shown; ShowCar hides it before showing the next one, so only one car is
	/// visible.
	/// </summary>
	GameObject _selectedCarObj;
	/// <summary>
	/// Car in use: taken from saved data in InitUi and changed only when SelectCar_BtnClick gets a
	/// true result from PurchaseCar.
	/// </summary>
	int _selectedCarIndex;
	/// <summary>
	/// Car being browsed in the shop; the next and previous handlers wrap it around the Cars array.
	/// </summary>
	int _shopCarIndex;

	/// <summary>
	/// Progress bar animation state. While _isValueChanged is set, Update lerps the fill from
	/// _startValue to _destinationValue as _currentProgress climbs from 0 to 1 at _currentSpeed /
	/// 10 per second.
	/// </summary>
	float _currentSpeed;
	float _startValue;
	float _destinationValue;
	float _currentProgress;
	bool _isValueChanged;

	#endregion


	#region MonoBehaviour Methods

	void Update()
	{
		//Set current progress
		if (_isValueChanged)
		{
			// With speed 20 the step is 2 per second, so a fill change takes 0.5 s; with speed 5
			// it takes 2 s. Mathf.Lerp clamps its factor, so any overshoot past 1 holds the fill
			// at the destination.
			_currentProgress += Time.deltaTime * (_currentSpeed / 10);
			ProgressBar_Img.fillAmount = Mathf.Lerp(_startValue, _destinationValue, _currentProgress);

			if (_currentProgress >= 1) { _isValueChanged = false; }
		}
	}

	#endregion


	#region Public Methods

	//Init Ui
	public void InitUi(int selectedCar, int diamondCount, bool soundStatus, bool vibrationStatus)
	{
		// Menu layout: no header and menu buttons shown, the same layout ShopBack_BtnClick
		// restores.
		OpenPanel(Menu_Panel, MenuType.Menu);
		Header(false);
		MenuButtons(true);

		_selectedCarIndex = selectedCar;
		// The shop car animator stays off on the main menu; Shop_BtnClick turns it on.
		ShopCarAnim.enabled = false;
		ShowCar(selectedCar);

		UpdateDiamondCount(diamondCount);
		SoundStatus(soundStatus);
		VibrationStatus(vibrationStatus);

		//Add listeners
		TapToStart_Btn.onClick.AddListener(TapToStart_BtnClick);
		Sound_Btn.onClick.AddListener(Sound_BtnClick);
		Vibration_Btn.onClick.AddListener(Vibration_BtnClick);
		NextLevel_Btn.onClick.AddListener(NextLevel_BtnClick);
		Restart_Btn.onClick.AddListener(Restart_BtnClick);
		Continue_Btn.onClick.AddListener(Continue_BtnClick);
		Shop_Btn.onClick.AddListener(Shop_BtnClick);
		NoAds_Btn.onClick.AddListener(NoAds_BtnClick);
		NoAdsBuy_Btn.onClick.AddListener(NoAdsBuy_BtnClick);
		NoAdsRestore_Btn.onClick.AddListener(NoAdsRestore_BtnClick);
		ShopBack_Btn.onClick.AddListener(ShopBack_BtnClick);
		ShopNext_Btn.onClick.AddListener(ShopNext_BtnClick);
		ShopPrevious_Btn.onClick.AddListener(ShopPrevious_BtnClick);
		SelectCar_Btn.onClick.AddListener(SelectCar_BtnClick);
		HackDiamond_Btn.onClick.AddListener(HackDiamond);
	}

	/// <summary>
	/// Shows Cars[index] and makes it the browsed car. The price reads a check mark if
	/// PurchasedCars holds the index, otherwise the car's price. The button reads CURRENT CAR only
	/// when the browsed car is the one in use. index must lie within Cars.
	/// </summary>
	public void ShowCar(int index)
	{
		//Check if exist obj
		if (_selectedCarObj != null) { _selectedCarObj.SetActive(false); }

		//Show and select obj
		_selectedCarObj = Cars[index].CarObj;
		_selectedCarObj.SetActive(true);

		//Selected car index update
		_shopCarIndex = index;

		//Update shop item price
		ShopPrice_Txt.text = GameManager.Instance.playerData.PurchasedCars.Contains(_shopCarIndex) ? "✓" : Cars[index].CarPrice.ToString();

		//Update select button text
		SelectCar_Txt.text = _selectedCarIndex == _shopCarIndex ? "CURRENT CAR" : "SELECT CAR";
	}

	IEnumerator InsufficientBalanceAnim()
	{
		// Turns the price red for half a second after a failed select or buy attempt.
		ShopPrice_Txt.color = Color.red;

		yield return new WaitForSeconds(0.5f);

		ShopPrice_Txt.color = Color.white;
	}

	//Update diamond count
	public void UpdateDiamondCount(int diamondCount)
	{
		Diamond_Txt.text = diamondCount.ToString();
	}

	//Update sound sprite
	void SoundStatus(bool status)
	{
		Sound_Img.sprite = status ? SoundOn_sprite : SoundOff_sprite;
	}

	//Update vibration sprite
	void VibrationStatus(bool status)
	{
		Vibration_Img.sprite = status ? VibrationOn_sprite : VibrationOff_sprite;
	}

	//Tap to start btn click
	void TapToStart_BtnClick()
	{
		// Stops the shop animator before gameplay takes over the screen.
		ShopCarAnim.enabled = false;
		GameManager.Instance.StartTheGame();
		AnalyticsManager.Instance.BtnClickEvent("TapToStart");
	}

	//Continue Btn click
	void Continue_BtnClick()
	{
		AdsManager.Instance.ShowRewardBasedVideo();
		AnalyticsManager.Instance.BtnClickEvent("Continue");
	}

	//Sound btn click
	void Sound_BtnClick()
	{
		// The bool that GameManager.UpdateSoundStatus returns chooses the icon, so the sprite
		// follows GameManager's state and not a local flag.
		SoundStatus(GameManager.Instance.UpdateSoundStatus());
		AnalyticsManager.Instance.BtnClickEvent("Sound");
	}

	//Vibration btn click
	void Vibration_BtnClick()
	{
		VibrationStatus(GameManager.Instance.UpdateVibrationStatus());
		AnalyticsManager.Instance.BtnClickEvent("Vibration");
	}

	//Next level button click
	void NextLevel_BtnClick()
	{
		// Next level and restart both go through GameManager.Restart; they differ only in whether
		// analytics is logged before or after.
		GameManager.Instance.Restart();
		AnalyticsManager.Instance.BtnClickEvent("NextLevel");
	}

	//Restart btn click
	void Restart_BtnClick()
	{
		AnalyticsManager.Instance.BtnClickEvent("Restart");
		GameManager.Instance.Restart();
	}

	void Shop_BtnClick()
	{
		// Shop layout: shop panel open, header and menu buttons hidden, and the car animator
		// enabled with Active set.
		OpenPanel(Shop_Panel, MenuType.Menu);
		Header(false);
		MenuButtons(false);

		ShopCarAnim.enabled = true;
		ShopCarAnim.SetBool("Active", true);
		AnalyticsManager.Instance.BtnClickEvent("Shop");
	}

	void NoAds_BtnClick()
	{
		NoAdsBtn_Anim.SetTrigger("Trigger");
		AnalyticsManager.Instance.BtnClickEvent("NoAds");
	}

	void NoAdsBuy_BtnClick()
	{
		PurchaseManager.Instance.BuyNonConsumable();
		AnalyticsManager.Instance.BtnClickEvent("NoAds-Buy");
	}

	void NoAdsRestore_BtnClick()
	{
		PurchaseManager.Instance.RestorePurchases();
		AnalyticsManager.Instance.BtnClickEvent("NoAds-Restore");
	}

	void ShopBack_BtnClick()
	{
		OpenPanel(Menu_Panel, MenuType.Menu);
		Header(false);
		MenuButtons(true);

		// Clears the animator flag and shows the car in use again, so a car that was browsed but
		// not selected is not left on the menu.
		ShopCarAnim.SetBool("Active", false);
		ShowCar(_selectedCarIndex);
		AnalyticsManager.Instance.BtnClickEvent("Shop-BackBtn");
	}

	void ShopNext_BtnClick()
	{
		_shopCarIndex++;
		// Wraps to the first car: with 3 cars, index 2 becomes 3 and then 0.
		if (_shopCarIndex >= Cars.Length) { _shopCarIndex = 0; }

		ShowCar(_shopCarIndex);
		AnalyticsManager.Instance.BtnClickEvent("Shop-NextCar");
	}

	void ShopPrevious_BtnClick()
	{
		_shopCarIndex--;
		// Wraps to the last car: with 3 cars, index 0 becomes -1 and then 2.
		if (_shopCarIndex < 0) { _shopCarIndex = Cars.Length - 1; }

		ShowCar(_shopCarIndex);
		AnalyticsManager.Instance.BtnClickEvent("Shop-PreviousCar");
	}

	void SelectCar_BtnClick()
	{
		// Nothing happens when the browsed car is already in use. Otherwise a false result from
		// GameManager.PurchaseCar keeps the current car and flashes the price red.
		if (_selectedCarIndex == _shopCarIndex) { return; }

		//Check if the car is bought, or can be bought
		bool status = GameManager.Instance.PurchaseCar(_shopCarIndex, Cars[_shopCarIndex].CarPrice);

		//If purchase successfull
		if (status)
		{
			//Update selected car index
			_selectedCarIndex = _shopCarIndex;

			//Update select button text
			SelectCar_Txt.text = "SELECTED";

			//Update shop item price
			ShopPrice_Txt.text = "✓";
		}
		else
		{
			StartCoroutine(InsufficientBalanceAnim());
		}

		AnalyticsManager.Instance.BtnClickEvent("SelectCar");
	}

	//Update current score
	public void UpdateScore(int score)
	{
		CurrentScore_Txt.text = score.ToString();

		StartCoroutine(ScoreAnim());
	}

	//Text score anim
	IEnumerator ScoreAnim()
	{
		// Pulses the score text through sizes 80, 90 and 100 over 0.15 s and leaves it at 90.
		CurrentScore_Txt.fontSize = 80;
		yield return new WaitForSeconds(0.05f);
		CurrentScore_Txt.fontSize = 90;
		yield return new WaitForSeconds(0.05f);
		CurrentScore_Txt.fontSize = 100;
		yield return new WaitForSeconds(0.05f);
		CurrentScore_Txt.fontSize = 90;
	}

	//Update best score
	public void UpdateBestScore(int bestScore)
	{
		BestScore_Txt.text = "BEST : " + bestScore.ToString();
	}

	#region GamePlay
	//Start the game
	public void StartTheGame()
	{
		// Gameplay layout: panels closed, header and warp particles on, menu buttons hidden.
		CurrentPanelsStatus(false);
		Header(true);
		MenuButtons(false);
	}

	//Continue the game after reward based video
	public void ContinueTheGame(System.Action done)
	{
		// Shows the countdown panel for 3 s, then closes the panels and restores the header before
		// invoking done; done must not be null.
		StartCoroutine(CountdownAnim
		(
			() =>
			{
				CurrentPanelsStatus(false);
				Header(true);
				done();
			}
		));
	}

	IEnumerator CountdownAnim(System.Action done)
	{
		OpenPanel(Countdown_Panel, MenuType.Menu);

		yield return new WaitForSeconds(3f);

		done();
	}

	//Show success panel
	public void ShowSuccessPanel()
	{
		OpenPanel(Success_Panel, MenuType.Menu);
		Header(false);
		MenuButtons(false);

		// Shows LevelManager's currentLevel as it is when the panel opens.
		SuccessLevel_Txt.text = LevelManager.Instance.currentLevel.ToString();
	}

	//Show game over panel
	public void ShowGameOverPanel(float progressAmount)
	{
		OpenPanel(GameOver_Panel, MenuType.Menu);
		Header(false);
		MenuButtons(false);
		// progressAmount is a 0 to 1 fraction: 0.456 becomes 45.6, and F0 rounds that to "46 %".
		ProgressAmount_Txt.text = (progressAmount * 100).ToString("F0") + " %";
	}

	//Header status
	void Header(bool status)
	{
		// Hiding the header asks WarpSpeed to disengage rather than deactivating the particle
		// object, so Warp_Particle must carry a WarpSpeed component.
		Header_Obj.SetActive(status);

		if (status) { Warp_Particle.SetActive(true); }
		else { Warp_Particle.GetComponent<WarpSpeed>().Disengage(); }
	}

	//MenuButton status
	void MenuButtons(bool status)
	{
		MenuButtons_Obj.SetActive(status);
	}
	#endregion


	#region ProgressBar
	//Setup progress bar
	public void SetupProgressBar(int currentLevel, Color currentLevelColor, float currentSpeed)
	{
		// Sets the colour of both level badges and the bar and resets the fill to 0. The stored
		// speed also sets how fast later fill animations run.
		_currentSpeed = currentSpeed;

		CurrentLevel_Txt.text = currentLevel.ToString();
		NextLevel_Txt.text = (currentLevel + 1).ToString();

		CurrentLevel_Img.color = currentLevelColor;
		NextLevel_Img.color = currentLevelColor;
		ProgressBar_Img.color = currentLevelColor;

		ProgressBar_Img.fillAmount = 0;
	}

	//Update value
	public void UpdateProgressBar(float progressAmount)
	{
		// The animation starts from the current fill, so a call made mid-animation continues from
		// where the bar stands instead of jumping.
		_startValue = ProgressBar_Img.fillAmount;
		_destinationValue = progressAmount;

		_currentProgress = 0;

		_isValueChanged = true;
	}
	#endregion


	//Extra
	public void HackDiamond()
	{
		// Counts clicks, calls GameManager.Hack on every fifth one, then starts the count again.
		_hack++;

		if (_hack >= 5)
		{
			GameManager.Instance.Hack();
			_hack = 0;
		}
	}
	#endregion
}
