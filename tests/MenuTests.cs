/*
 * Exercises the menu scenes through their handlers. Each test sets PlayerPrefs and static config,
 * loads a scene, and calls the methods a button or key would call. It then checks saved prefs, the
 * loaded scene name, the opened URL, the shown text or which objects are active. Prefs are written
 * before the scene is loaded again, so they are in place when that scene starts. The buttons
 * helper reads the shared message box so a test can compare its visible buttons in one string.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	#region Title
	[Fact]
	public void titleAppliesSavedSettingsAndOpensScenes() {
		// Only music is saved as off here, and the asserts expect sound on, music off and the
		// second background silent.
		PlayerPrefs.SetString("music_on", "off");
		PlayerPrefs.SetInt("current_stage", 4);
		PlayerPrefs.SetInt("is_double_coin", 1);
		load("Title");
		TitleCanvasEventHandler title = find<TitleCanvasEventHandler>();

		Assert.True(isOn(title.toggleSoundOb));
		Assert.False(isOn(title.toggleMusicOb));
		Assert.False(title.backgrounds[1].isPlaying);
		Assert.True(AdsManager.isVideoReady());
		Assert.Contains("bat_coin_doubler_pack", SIS.DBManager.purchased);

		// The toggle is switched first, as a tap would do it. The click handler must then save
		// "on" and start the second background.
		title.toggleMusicOb.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
		title.ClickToggleMusic();
		Assert.Equal("on", PlayerPrefs.GetString("music_on"));
		Assert.True(title.backgrounds[1].isPlaying);
		title.toggleSound(false);
		Assert.Equal("off", PlayerPrefs.GetString("sound_on"));

		// After each scene change Title is loaded again, because the handler found earlier belongs
		// to the scene that was left.
		title.ClickFree();
		Assert.Equal("FreeCoin", Application.loadedLevelName);
		Assert.Equal("title", Config.fromSceneToFree);
		load("Title");
		find<TitleCanvasEventHandler>().ClickStore();
		Assert.Equal("Market", Application.loadedLevelName);
		load("Title");
		find<TitleCanvasEventHandler>().ClickPlay();
		Assert.Equal("Stage", Application.loadedLevelName);
	}

	[Fact]
	public void titleMusicPausesAndEscapeQuitsOnlyAfterHalfASecond() {
		TitleCanvasEventHandler title = find<TitleCanvasEventHandler>();
		Assert.True(title.backgrounds[0].isPlaying);
		title.toggleMusic(false);
		Assert.False(title.backgrounds[0].isPlaying);

		// The first Escape comes right after the scene starts and must not quit. After 0.5 s of
		// engine time a second press must quit.
		Engine.pressKey(KeyCode.Escape);
		Assert.False(Application.quitRequested);
		Engine.run(0.5f);
		Engine.pressKey(KeyCode.Escape);
		Assert.True(Application.quitRequested);
	}
	#endregion

	#region Market
	[Fact]
	public void buyingALevelSpendsSavedCoins() {
		PlayerPrefs.SetInt("total_coin", 1000);
		load("Market");
		// Arguments, as these tests use them, are target level, price and character index. Buying
		// level 1 for 300 on character 0 leaves 1000 - 300 = 700.
		MarketEventHandler.instance.buySSJGoku(1, 300, 0);

		Assert.Equal(700, coins);
		Assert.Equal(1, Config.getMaxSuperSaiyanLevelByIndex(0));
		Assert.Equal("Cool! You are SUPER SAIYAN 1", MessageBox.instance.infoTxt.text);
		Assert.Equal("700", MarketEventHandler.instance.txtCoin.text.Trim());
	}

	[Fact]
	public void buyRefusesSkippedLevelBlockedCharacterAndTooFewCoins() {
		PlayerPrefs.SetInt("total_coin", 100);
		PlayerPrefs.SetInt("ssj_level_0", 1);
		load("Market");
		MarketEventHandler market = MarketEventHandler.instance;

		// Character 0 is at level 1 from ssj_level_0, so level 3 skips level 2. Character 2 is
		// refused by naming other characters' level 1, and 500 exceeds the 100 saved coins.
		market.buySSJGoku(3, 10, 0);
		Assert.Equal("Level 2 is required to upgrade to level 3", MessageBox.instance.infoTxt.text);
		market.buySSJGoku(1, 10, 2);
		Assert.Equal("Gok.Z and Veget.Z level 1 are required to upgrade", MessageBox.instance.infoTxt.text);
		market.buySSJGoku(2, 500, 0);
		Assert.Equal("Not enough Coin!", MessageBox.instance.infoTxt.text);
		// Only the coin shortage box is checked for its buttons, which are yes and no.
		Assert.Equal("yesBtn,noBtn", buttons());

		// None of the three refusals spends coins or changes a saved level.
		Assert.Equal(100, coins);
		Assert.Equal(1, Config.getMaxSuperSaiyanLevelByIndex(0));
		Assert.Equal(0, Config.getMaxSuperSaiyanLevelByIndex(2));
	}

	[Fact]
	public void levels21And22HaveNames() {
		PlayerPrefs.SetInt("total_coin", 100);
		// A saved level of 20 lets character 1 reach 21 and then 22, the two levels whose messages
		// use names instead of numbers.
		PlayerPrefs.SetInt("ssj_level_1", 20);
		load("Market");
		MarketEventHandler.instance.buySSJGoku(21, 10, 1);
		Assert.Equal("Cool! You are SUPER SAIYAN God", MessageBox.instance.infoTxt.text);
		MarketEventHandler.instance.buySSJGoku(22, 10, 1);
		Assert.Equal("Cool! You are SUPER SAIYAN God SSJ", MessageBox.instance.infoTxt.text);
	}

	[Fact]
	public void marketOpensChosenListAndBackStepsOut() {
		// With character_index 1 saved, the market opens straight onto that character's list
		// instead of the hero list.
		PlayerPrefs.SetInt("character_index", 1);
		load("Market");
		MarketEventHandler market = MarketEventHandler.instance;
		Assert.True(market.characterScrollRects[1].activeSelf);
		Assert.False(market.heroRect.activeSelf);

		market.buySSJGoku(1, 300, 1);
		// Back works in steps. It first closes the purchase message box, then goes from the list
		// to the hero list, and finally goes to Title.
		market.ClickBack();
		Assert.False(MessageBox.instance.gameObject.activeSelf);
		Assert.True(market.characterScrollRects[1].activeSelf);

		market.ClickBack();
		Engine.frame();
		Assert.True(market.heroRect.activeSelf);
		Assert.False(market.characterScrollRects[1].activeSelf);
		Assert.True(market.heroBoxes[1].selectedFrame.activeSelf);
		Assert.False(market.heroBoxes[0].selectedFrame.activeSelf);

		// Selecting hero 2 saves it as the character index and moves the selected frame from box 1
		// to box 2.
		market.updateHeroBoxSelectUI(2);
		Assert.Equal(2, Config.getCharacterIndex());
		Assert.False(market.heroBoxes[1].selectedFrame.activeSelf);
		Assert.True(market.heroBoxes[2].selectedFrame.activeSelf);

		market.ClickBack();
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void marketLinksFollowThePlatformAndBackReturnsToPlay() {
		load("Market");
		MarketEventHandler market = MarketEventHandler.instance;
		// The platform is set by the test, so ClickToRate picks the Android link, the iOS link,
		// and for Linux the web link.
		Application.platform = RuntimePlatform.Android;
		market.ClickToRate();
		Assert.Equal(Config.rateAndroidURL, Application.openedURL);
		Application.platform = RuntimePlatform.IPhonePlayer;
		market.ClickToRate();
		Assert.Equal(Config.rateiOSURL, Application.openedURL);
		Application.platform = RuntimePlatform.LinuxPlayer;
		market.ClickToRate();
		Assert.Equal(Config.rateWebURL, Application.openedURL);
		market.ClickShareFacebook();
		Assert.Equal(Config.facebookShareURL, Application.openedURL);

		// fromScene is static, so it is set to main only for the two Back presses. It is restored
		// before the assert, so a failing assert cannot leave it changed for later tests.
		MarketEventHandler.fromScene = "main";
		market.ClickBack();
		market.ClickBack();
		MarketEventHandler.fromScene = "title";
		Assert.Equal("Main", Application.loadedLevelName);

		load("Market");
		MarketEventHandler.instance.ClickFreeCoin();
		Assert.Equal("FreeCoin", Application.loadedLevelName);
		Assert.Equal("market", Config.fromSceneToFree);
		load("Market");
		MarketEventHandler.instance.ClickBuyCoin();
		Assert.Equal("BuyCoin", Application.loadedLevelName);
	}
	#endregion

	#region Message box and coin screens
	/// <summary>
	/// Joins the names of the active buttons in yes, no, ok, rate order, separated by commas.
	/// </summary>
	static string buttons() {
		MessageBox box = MessageBox.instance;
		return string.Join(",", new[] { box.yesBtn, box.noBtn, box.okBtn, box.rateBtn }
			.Where(b => b.gameObject.activeSelf).Select(b => b.gameObject.name));
	}

	[Fact]
	public void messageBoxesShowTheirOwnButtons() {
		load("Market");
		MessageBox box = MessageBox.instance;
		// The info box's second argument becomes the OK button's text.
		box.showInfoBox("Info", "Fine");
		Assert.Equal("OK", buttons());
		Assert.Equal("Fine", box.okTxt.text);
		box.showRateUsBox("Rate us");
		Assert.Equal("noBtn,rateBtn", buttons());
		box.showBoxNotEnoughCoin("Coins");
		Assert.Equal("yesBtn,noBtn", buttons());

		box.ClickOK();
		Assert.False(box.gameObject.activeSelf);
		box.ClickBuyCoin();
		Assert.Equal("BuyCoin", Application.loadedLevelName);
	}

	[Fact]
	public void escapeLeavesBuyCoinForMarket() {
		load("BuyCoin");
		Engine.pressKey(KeyCode.Escape);
		Assert.Equal("Market", Application.loadedLevelName);
	}

	[Fact]
	public void coinInfoShowsSavedTotalAndShopNowOpensAllSelection() {
		PlayerPrefs.SetInt("total_coin", 1234);
		load("FreeCoin");
		Assert.Equal("Total coins: 1234", find<TestCanvasHandler>().infoTxt.text);
		find<TestCanvasHandler>().ClickShopNow();
		Assert.Equal("AllSelection", Application.loadedLevelName);
	}

	[Fact]
	public void installOfferGrantsCoinsOnceAndThenStaysHidden() {
		PlayerPrefs.SetInt("total_coin", 5);
		load("FreeCoin");
		Application.platform = RuntimePlatform.Android;
		SpecialOfferBox offer = find<SpecialOfferBox>();
		offer.show();
		Assert.True(offer.gameObject.activeSelf);

		offer.ClickInstall();
		Assert.StartsWith("market://details?id=", Application.openedURL);
		// The reward is checked only after 0.5 s of engine time: 5 saved coins become 1005 and the
		// install button is disabled.
		Engine.run(0.5f);
		Assert.Equal(1005, coins);
		Assert.Equal("YOU GOT 1000 COINS!", offer.infoTxt.text);
		Assert.False(offer.installBtn.interactable);

		// Once the reward is granted, show must leave the offer hidden.
		offer.ClickClose();
		offer.show();
		Assert.False(offer.gameObject.activeSelf);
	}
	#endregion
}
