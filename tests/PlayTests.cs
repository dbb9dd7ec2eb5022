/*
 * Calls UiManager, Flash, Sound, Gateway, Diamond and the singleton lookup directly, then runs
 * frames to check what their timed work leaves after set amounts of game time. Run turns seconds
 * into frames at 60 a second, rounded, so Run(0.25f) is 15 frames. Each deadline is checked with
 * bounds a few frames either side of it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests : GameTest
{
	#region Continue and No Ads

	[Fact]
	public void ContinueShowsTheCountdownForThreeSecondsThenTheHeader()
	{
		// The 0.5 is the progress the game over panel shows, as 0.456 shows 46 % below.
		ui.ShowGameOverPanel(0.5f);
		Tap(ui.Continue_Btn);
		Assert.True(ui.Countdown_Panel.activeSelf);
		Assert.False(ui.GameOver_Panel.activeSelf);

		// Counting the tap's frame, the countdown is still open after 175 frames (about 2.92 s)
		// and closed after 187 (about 3.12 s).
		Run(2.9f);
		Assert.True(ui.Countdown_Panel.activeSelf);
		Run(0.2f);
		Assert.False(ui.Countdown_Panel.activeSelf);
		Assert.True(ui.Header_Obj.activeSelf);
	}

	[Fact]
	public void NoAdsTriggersThePopupAndTheStoreAnswersUnpaid()
	{
		Tap(ui.NoAds_Btn);
		Assert.True(ui.NoAdsBtn_Anim.parameters["Trigger"]);

		Assert.Contains("nothing bought", Logged(() => Tap(ui.NoAdsBuy_Btn)));
		Assert.Contains("nothing restored", Logged(() => Tap(ui.NoAdsRestore_Btn)));
	}

	#endregion


	#region Header and Panels

	[Fact]
	public void ScorePulsesAndSettlesAtNinety()
	{
		ui.UpdateScore(7);
		ui.UpdateBestScore(12);
		Assert.Equal("7", ui.CurrentScore_Txt.text);
		Assert.Equal("BEST : 12", ui.BestScore_Txt.text);

		// A size is added only when it changes, so the list holds the steps of the pulse over 30
		// frames.
		List<int> sizes = new List<int> { ui.CurrentScore_Txt.fontSize };
		for (int frame = 0; frame < 30; frame++)
		{
			Engine.Frame();
			if (sizes[sizes.Count - 1] != ui.CurrentScore_Txt.fontSize) { sizes.Add(ui.CurrentScore_Txt.fontSize); }
		}
		Assert.Equal(new[] { 80, 90, 100, 90 }, sizes);
	}

	[Fact]
	public void ProgressBarAnimatesToItsTargetAtTheLevelsSpeed()
	{
		ui.SetupProgressBar(3, Color.red, 20);
		Assert.Equal("3", ui.CurrentLevel_Txt.text);
		Assert.Equal("4", ui.NextLevel_Txt.text);
		Assert.Equal(Color.red, ui.CurrentLevel_Img.color);
		Assert.Equal(Color.red, ui.NextLevel_Img.color);
		Assert.Equal(Color.red, ui.ProgressBar_Img.color);
		Assert.Equal(0, ui.ProgressBar_Img.fillAmount);

		// Speed 20 takes 0.5 s
		ui.UpdateProgressBar(0.5f);
		// 15 frames are 0.25 s, so the bar should be near 0.25, half of its 0.5 target.
		Run(0.25f);
		float halfWay = ui.ProgressBar_Img.fillAmount;
		Assert.InRange(halfWay, 0.2f, 0.3f);

		// This lowers the target mid-way. The next frame must land between the value already
		// reached and 0.3, and the 30 frames that follow must settle the bar exactly on 0.3.
		ui.UpdateProgressBar(0.3f);
		Engine.Frame();
		Assert.InRange(ui.ProgressBar_Img.fillAmount, halfWay, 0.3f);
		Run(0.5f);
		Assert.Equal(0.3f, ui.ProgressBar_Img.fillAmount);
	}

	[Fact]
	public void SuccessAndGameOverPanelsHideTheHeader()
	{
		Tap(ui.TapToStart_Btn);
		WarpSpeed warp = ui.Warp_Particle.GetComponent<WarpSpeed>();
		// Set true first, so the false below shows that ShowSuccessPanel disengaged the warp.
		warp.Engaged = true;
		LevelManager.Instance.currentLevel = 4;
		ui.ShowSuccessPanel();
		Assert.True(ui.Success_Panel.activeSelf);
		Assert.Equal("4", ui.SuccessLevel_Txt.text);
		Assert.False(ui.Header_Obj.activeSelf);
		Assert.False(ui.MenuButtons_Obj.activeSelf);
		Assert.True(ui.Warp_Particle.activeSelf);
		Assert.False(warp.Engaged);

		ui.ShowGameOverPanel(0.456f);
		Assert.True(ui.GameOver_Panel.activeSelf);
		Assert.False(ui.Success_Panel.activeSelf);
		// 45.6 % is shown rounded to 46.
		Assert.Equal("46 %", ui.ProgressAmount_Txt.text);
	}

	[Fact]
	public void PanelsKeepOneOpenPerLevelAndHideAndRestoreIt()
	{
		// Opening a panel at Menu level hides the panels open at every level and clears
		// SelectedSubMenu, leaving only the last Menu open.
		GameObject menu = new GameObject("Menu"), subMenu = new GameObject("SubMenu"), child = new GameObject("Child"), other = new GameObject("Other");
		ui.OpenPanel(menu, MenuType.Menu);
		ui.OpenPanel(subMenu, MenuType.SubMenu);
		ui.OpenPanel(child, MenuType.Child);
		ui.OpenPanel(other, MenuType.Menu);
		Assert.False(menu.activeSelf || subMenu.activeSelf || child.activeSelf);
		Assert.True(other.activeSelf);
		Assert.Null(ui.SelectedSubMenu);

		ui.OpenPanel(subMenu, MenuType.SubMenu);
		// Hiding and then showing the current panels brings back exactly the open Menu and
		// SubMenu.
		ui.CurrentPanelsStatus(false);
		Assert.False(other.activeSelf || subMenu.activeSelf);
		ui.CurrentPanelsStatus(true);
		Assert.True(other.activeSelf && subMenu.activeSelf);
	}

	#endregion


	#region Flash, Sound, Gateway and Diamond

	[Fact]
	public void FlashFadesOutThenHidesAndCallsBack()
	{
		int called = 0;
		Flash flash = Flash.Instance;
		flash.DoFlash(() => called++);
		Assert.True(flash.Flash_Img.gameObject.activeSelf);
		Assert.Equal(1, flash.Flash_Img.color.a);

		// After 9 frames the alpha is between full and clear and the callback hasn't run. After 30
		// frames the image is hidden and clear, and the callback has run once.
		Run(0.15f);
		Assert.InRange(flash.Flash_Img.color.a, 0.3f, 0.7f);
		Assert.Equal(0, called);
		Run(0.35f);
		Assert.False(flash.Flash_Img.gameObject.activeSelf);
		Assert.Equal(0, flash.Flash_Img.color.a);
		Assert.Equal(1, called);
	}

	[Fact]
	public void SoundPlaysItsClipAndGoesOneSecondAfterIt()
	{
		GameObject go = new GameObject("Sound");
		AudioClip clip = new AudioClip { length = 2.5f };
		go.AddComponent<Sound>().InitSoundClip(clip);
		Assert.Same(clip, go.GetComponent<AudioSource>().oneShot);

		// The clip lasts 2.5 s and the object goes one second after it ends. So the object is
		// still alive after 204 frames and is destroyed, equal to null, after 216.
		Run(3.4f);
		Assert.False(go == null);
		Run(0.2f);
		Assert.True(go == null);
	}

	[Fact]
	public void GatewayAndDiamondMoveTowardThePlayer()
	{
		GameObject go = new GameObject("Gateway");
		go.AddComponent<Rigidbody>();
		Gateway gateway = go.AddComponent<Gateway>();
		go.transform.position = new Vector3(1, 2, 3);
		// Id 5, angle 30 and speed 10 give a z rotation of 30 and a velocity of (0, 0, -10).
		gateway.InitGateway(5, 30, 10);
		Assert.Equal(5, gateway.gatewayId);
		Assert.Equal(30, go.transform.rotation.eulerAngles.z);
		Assert.Equal(new Vector3(0, 0, -10), go.GetComponent<Rigidbody>().velocity);

		// Respawn moves only z, to 50. It takes the new id and angle and keeps the earlier speed.
		gateway.RespawnGateway(6, 50, 45);
		Assert.Equal(6, gateway.gatewayId);
		Assert.Equal(new Vector3(1, 2, 50), go.transform.position);
		Assert.Equal(45, go.transform.rotation.eulerAngles.z);
		Assert.Equal(new Vector3(0, 0, -10), go.GetComponent<Rigidbody>().velocity);

		Diamond diamond = new GameObject("Diamond").AddComponent<Diamond>();
		diamond.InitDiamond(7);
		Assert.Equal(new Vector3(0, 0, -7), diamond.GetComponent<Rigidbody>().velocity);
	}

	#endregion


	#region Singleton

	[Fact]
	public void InstanceFindsTheOneLogsDuplicatesAndFindsAgainAfterADestroy()
	{
		LevelManager one = null;
		Assert.Equal("", Logged(() => one = LevelManager.Instance));
		Assert.Same(Find<LevelManager>(), one);

		// The destroy waits for the next frame, so the two new LevelManagers are added first.
		// After that frame the lookup sees two, logs the duplicate and returns Second, the earlier
		// of the two in the engine's object list.
		Object.Destroy(one.gameObject);
		LevelManager second = new GameObject("Second").AddComponent<LevelManager>();
		new GameObject("Third").AddComponent<LevelManager>();
		Engine.Frame();

		LevelManager found = null;
		Assert.Contains("more than 1", Logged(() => found = LevelManager.Instance));
		Assert.Same(second, found);
	}

	#endregion
}
