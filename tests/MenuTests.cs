/*
 * Each test seeds saved values with Store and starts the game with Program.Start or StartRun. It
 * then drives the game with Play scripts of newline-separated commands (click, slide, touch, tilt,
 * wait in seconds) and checks the GUI fields and GameManager state that SceneBuilder wired.
 */
using UnityEngine;
using Xunit;

// The menus: store, stats, settings, pause, the character picker, the rate and exit windows.
public class MenuTests : GameTest
{
	[Fact]
	public void BuyingAPowerUpGivesItsLevelTimeAndUnboughtOnesNone()
	{
		Store("PlayerCoin", 10);
		Program.Start();
		// With 10 coins, the first level of PropType.吸铁石 leaves 7, so it cost 3, and the next
		// level's price reads 6.
		Play("click Button_Store\nclick PropExtractCoin_Buy");
		Assert.Equal(10, Manager.GetPropTime(PropType.吸铁石));
		Assert.Equal(0, Manager.GetPropTime(PropType.火箭));
		Assert.Equal("7", Gui.CoinText.text);
		Assert.Equal("6", Gui.PropPriceText[0].text);
		// The second level takes those 6 coins, leaving 1, and raises the time from 10 to 12.
		Play("click PropExtractCoin_Buy");
		Assert.Equal(12, Manager.GetPropTime(PropType.吸铁石));
		Assert.Equal(1, Manager.GetPlayerTotalCoin());
	}

	[Fact]
	public void TheStoreRefusesWhatTheCoinsDontCoverAndSellsACharacterOnce()
	{
		Store("PlayerCoin", 25);
		Program.Start();
		// With 25 coins, Uncle at 30 is refused and Girl at 20 leaves 5. The second Girl click
		// changes nothing, and PropSpeedUp_Buy takes 4 of the 5 coins to give PropType.火箭 a time
		// of 100.
		Play("click Button_Store\nclick PropUncle_Buy\nclick PropGirl_Buy\nclick PropGirl_Buy\nclick PropSpeedUp_Buy");
		Assert.Equal(100, Manager.GetPropTime(PropType.火箭));
		Assert.Equal(1, Manager.GetPlayerTotalCoin());
		Assert.Equal("Girl: owned", Gui.PropInfoText[4].text);
		Assert.Equal("Uncle", Gui.PropInfoText[5].text);
		// One coin buys nothing here, so PropType.保护罩 stays at 0 and the coin label stays at 1.
		Play("click PropNoEmemy_Buy");
		Assert.Equal(0, Manager.GetPropTime(PropType.保护罩));
		Assert.Equal("1", Gui.CoinText.text);
	}

	[Fact]
	public void ARunEndingOnABarrierAddsItsCoinsAndShowsTheBestScore()
	{
		Store("PlayerCoin", 5);
		StartRun();
		// A barrier entering a coin's trigger collects nothing.
		InScene<Coin>()[0].gameObject.SendMessage("OnTriggerEnter", InScene<ColliderBarrier>()[0].GetComponent<Collider>());
		Play("touch Coin\ntouch Coin\nwait 1\ntouch Barrier\nwait 2");
		int score = (int)Control.CurrentScores;
		int meters = (int)Control.CurrentMeters;
		Assert.True(Gui.RoleGUIObject.active);
		Assert.Equal(score.ToString(), Gui.GameResultText[0].text);
		// GameResultText[2] counts the two coins the runner touched, not the one the barrier
		// touched.
		Assert.Equal("2", Gui.GameResultText[2].text);
		Play("click Button_RoleStart\nclick Button_Score");
		Assert.Equal(score.ToString(), Gui.PlayerBestScore.text);
		// The total adds the run's 2 coins to the stored 5.
		Assert.Equal("7", Gui.PlayerTotalCoins.text);

		// A shorter run keeps the best and adds to the totals.
		Play("click Button_Start\nclick Button_PlayGame\nwait 2.7\ntouch Barrier\nwait 2\nclick Button_RoleStart\nclick Button_Score");
		// The second run touches no coin and ends sooner. Best score, most coins and farthest
		// distance stay at the first run's values, while total distance grows past the first run's
		// meters.
		Assert.Equal(score.ToString(), Gui.PlayerBestScore.text);
		Assert.Equal("2", Gui.PlayerMostCoins.text);
		Assert.Equal(meters.ToString(), Gui.PlayerFarthestDistance.text);
		Assert.True(int.Parse(Gui.PlayerTotalDistance.text) > meters);
	}

	[Fact]
	public void VolumesSetInSettingsHoldAfterRunAgain()
	{
		Program.Start();
		Play("wait 2\nclick Button_Setting\nslide BGAudioControlSlider 0.3\nslide EffectAudioControlSlider 0.6\nclick Button_Start");
		// The settings made before the first run must still hold after it ends and Run Again
		// starts the next one.
		Play("click Button_PlayGame\nwait 3\ntouch Barrier\nwait 2\nclick Button_RunAgain");
		Assert.True(Gui.PlayingGUIObject.active);
		Assert.Equal(0.3f, Manager.GameAudioManager.BackGroundMusic.volume);
		Assert.Equal(0.6f, Manager.GameAudioManager.JumpAudio.volume);
		Assert.Equal(0.3f, Gui.BGAudioControlSlider.sliderValue);
	}

	[Fact]
	public void SensitivitySetInSettingsScalesTheTilt()
	{
		Program.Start();
		Play("wait 2\nclick Button_Setting\nslide SensitivityControlSlider 1\nclick Button_Start");
		// The slider's value of 1 is stored as a factor of 1.5, which the tilt check below relies
		// on.
		Assert.Equal(1.5f, GlobalVariables.SensitivityValue);
		Play("click Button_PlayGame\nwait 3.5\ntilt -0.4\nwait 1");
		// -(-0.4) x 1.5 of HorizontalSpeed 5 for a second
		Assert.InRange(Runner.transform.position.x, 2.8f, 3.2f);
	}

	[Fact]
	public void PauseFreezesTheRunAndResumeGoesOn()
	{
		Program.Start();
		// Pause stays off until the runner is on the road.
		Play("click Button_PlayGame\nwait 1");
		// Command returns this message, rather than clicking, while the button is disabled.
		Assert.Equal("Button_Pause is disabled", Program.Command("click Button_Pause"));
		Play("wait 2.5");
		Play("click Button_Pause\nwait 1");
		float meters = Control.CurrentMeters;
		Play("wait 1");
		// While paused, another second of waiting adds no meters. The pause panel's distance label
		// shows them cut to an integer.
		Assert.Equal(meters, Control.CurrentMeters);
		Assert.Equal(((int)meters).ToString(), Gui.GamePauseText[1].text);
		Play("click Button_Resume\nwait 1");
		// One resumed second adds 12 to 14 meters, close to the default MoveSpeed of 13.
		Assert.InRange(Control.CurrentMeters, meters + 12, meters + 14);
	}

	[Fact]
	public void OnlyAnOwnedCharacterRunsAgain()
	{
		Store("PlayerGirl", 1);
		StartRun();
		// After two steps right the picked character is not owned, so Run Again is hidden and the
		// lock sprite shows. One step left lands on the owned Girl.
		Play("touch Barrier\nwait 2\nclick Button_RoleRight\nwait 1\nclick Button_RoleRight\nwait 1");
		Assert.False(Gui.Button_RunAgain.gameObject.active);
		Assert.True(Gui.PlayerLock.enabled);
		Play("click Button_RoleLeft\nwait 1\nclick Button_RunAgain\nwait 3.5");
		Assert.Equal(CharacterTypes.Girl, Control.CharacterType);
	}

	[Fact]
	public void TheRateWindowShowsOnceAtALaunchAfterThreeRuns()
	{
		// A stored FinishedRuns of 2 shows no rate window at launch, and 3 shows it.
		Store("FinishedRuns", 2);
		Program.Start();
		Assert.False(Gui.RateObject.active);
		Store("FinishedRuns", 3);
		Program.Start();
		Assert.True(Gui.RateObject.active);
		Play("click Button_RateCancel");
		Assert.True(Gui.StartGUIObject.active);
		// The stored count is not touched again, yet this launch shows no window, so the window
		// appears only once.
		Program.Start();
		Assert.False(Gui.RateObject.active);
	}

	[Fact]
	public void ExitAsksFirstThenQuits()
	{
		Program.Start();
		Play("click Button_Exit\nclick Button_QuitCancel");
		Assert.False(Gui.ExitGUIObject.active);
		Play("click Button_Exit\nclick Button_Quit");
		Assert.True(Engine.QuitRequested);
		// QuitRequested is static, so clearing it keeps the request from carrying into other
		// tests.
		Engine.QuitRequested = false;
	}
}
