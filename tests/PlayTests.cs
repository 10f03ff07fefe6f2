/*
 * Drives whole play sessions through the shared test base and checks how the sound, weapon, enemy,
 * hero-power, save-me and scoring managers react together. Each test seeds PlayerPrefs before
 * play() so the managers read those settings when the stage starts. Then it advances simulated
 * time with Engine.run or Engine.frame and checks scene objects and manager state. Values such as
 * 1.2 s beams, 15 s magnets and coin totals are pinned here, so changing a game constant means
 * changing its assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest {

	#region Sound
	[Fact]
	public void playSoundFollowsSavedSettingsAndTheStage() {
		PlayerPrefs.SetString("sound_on", "off");
		PlayerPrefs.SetString("music_on", "off");
		// Stage 4 is expected to select background track 1. The sound and music prefs set to "off"
		// must leave every clip silent from the first frame.
		PlayerPrefs.SetInt("current_stage", 4);
		play();
		SoundManager sound = SoundManager.instance;
		Assert.False(isOn(sound.toggleSoundOb));
		Assert.False(isOn(sound.toggleMusicOb));
		Assert.False(sound.backgrounds[1].isPlaying);
		sound.playHeroHu();
		Assert.False(sound.heroHu.isPlaying);

		sound.toggleSound(true);
		sound.playHeroHu();
		Assert.True(sound.heroHu.isPlaying);
		sound.toggleMusic(true);
		Assert.True(sound.backgrounds[1].isPlaying);
		sound.toggleMusic(false);
		Assert.False(sound.backgrounds[1].isPlaying);
		// Turning music off must also write "off" back to PlayerPrefs, not only stop the clip.
		Assert.Equal("off", PlayerPrefs.GetString("music_on"));
	}
	#endregion

	#region Weapons
	[Fact]
	public void eachFireMethodPutsItsWeaponInPlayUntilItGoes() {
		play();
		WeaponManager weapons = WeaponManager.instance;
		string[][] fired = {
			new[] { "fireKiBlast", "weapon_kiblast" }, new[] { "fireContinuousKamehameha", "weapon_conkameha" },
			new[] { "fireFinalflash", "weapon_finalflash" }, new[] { "fireGogetaKameha", "weapon_gogetakameha" },
			new[] { "fireGohanKameha", "weapon_gohankameha" }, new[] { "fireDragonRecall", "weapon_dragonrecall" },
			new[] { "fireDragonGolden", "weapon_dragongolden" }, new[] { "fireMonkeyRecall", "weapon_monkeyrecall" },
			new[] { "fireTrunkSword", "weapon_sword" }, new[] { "fireCyberSword", "weapon_cybersword" },
			new[] { "fireContinuousSword", "weapon_consword" }, new[] { "fireBrolyKiBlast", "weapon_brolykiblast" },
			new[] { "fireBigKi", "weapon_bigki" }, new[] { "fireCyberBigKi", "weapon_cyberbigki" },
			new[] { "fireContinuousBigKi", "weapon_conbigki" } };
		foreach(string[] f in fired) {
			// Methods are found by name through reflection. Renaming one makes GetMethod return
			// null, and Invoke then throws.
			typeof(WeaponManager).GetMethod(f[0]).Invoke(weapons, null);
			Engine.run(0.5f);
			// Half a second after firing, the weapon's tagged object must exist right of x = -9.
			Assert.Contains(Engine.sceneObjects, go => go.tag == f[1] && go.transform.position.x > -9f);
		}

		Engine.run(6f);
		// Six more seconds must leave no active object whose tag starts with "weapon", whether it
		// was destroyed or only disabled.
		Assert.DoesNotContain(Engine.sceneObjects, go => go.tag.StartsWith("weapon") && go.activeSelf);
	}

	[Fact]
	public void hitsTakeTheBasePowerWhileGettersScaleIt() {
		play();
		WeaponManager weapons = WeaponManager.instance;
		Assert.Equal(weapons.weaponTrunkSwordPower, weapons.getPowerByTag("weapon_sword"));
		Assert.Equal(weapons.weaponConKamehaPower, weapons.getPowerByTag("weapon_conkameha"));
		// An unknown tag yields 0 rather than throwing.
		Assert.Equal(0, weapons.getPowerByTag("weapon_unknown"));
		// Continuous weapons scale by a factor (4, 4 and 3), while the recall and golden dragon
		// getters add a flat bonus (50, 60 and 50).
		Assert.Equal(weapons.weaponConKamehaPower * 4, weapons.getConKamehamehaPower());
		Assert.Equal(weapons.weaponConSwordPower * 4, weapons.getConSwordPower());
		Assert.Equal(weapons.weaponConBigKiPower * 3, weapons.getConBigKiPower());
		Assert.Equal(weapons.weaponDragonRecallPower + 50, weapons.getDragonRecallPower());
		Assert.Equal(weapons.weaponDragonGoldenPower + 60, weapons.getDragonGoldenPower());
		Assert.Equal(weapons.weaponMonkeyRecallPower + 50, weapons.getMonkeyRecallPower());
	}

	[Fact]
	public void kamehamehaBeamsAtOnePointTwoEndsAtThreePointTwoAndRestarts() {
		play();
		WeaponManager weapons = WeaponManager.instance;
		weapons.fireKamehameha();
		Assert.True(weapons.isFiring());
		Assert.True(weapons.weaponKamehamehaStart.activeSelf);
		Assert.False(weapons.weaponKamehamehaLine.activeSelf);

		// The beam line appears at 1.2 s, so 1.25 s is just past it.
		Engine.run(1.25f);
		Assert.True(weapons.weaponKamehamehaLine.activeSelf);
		// Firing again mid-beam restarts the sequence and hides the line. From here, 2.5 s is
		// inside the restarted beam and 3.3 s is past its 3.2 s end.
		weapons.fireKamehameha();
		Assert.False(weapons.weaponKamehamehaLine.activeSelf);
		Engine.run(2.5f);
		Assert.True(weapons.isFiring());
		Assert.True(weapons.weaponKamehamehaLine.activeSelf);
		Engine.run(0.8f);
		Assert.False(weapons.isFiring());
		Assert.False(weapons.weaponKamehamehaStart.activeSelf);
		Assert.False(weapons.weaponKamehamehaLine.activeSelf);
	}
	#endregion

	#region Enemies
	[Fact]
	public void bossTakesHitsFallsWithRewardAndTheNextComes() {
		play(true);
		Engine.run(2.5f);
		EnemyBoss boss = find<EnemyBoss1>();
		Assert.Contains(boss.transform.position.y, Config.heroLinesY);

		WeaponManager.instance.fireKiBlast();
		float x = boss.transform.position.x;
		// x keeps the position from the frame before the hit, so the knockback below is measured
		// against where the boss stood when struck.
		while(bar(PowerManager.instance.bossLife) == 1f) {
			x = boss.transform.position.x;
			Engine.frame();
		}
		// The default ki blast takes 0.1 of the boss bar.
		Assert.Equal(0.9f, bar(PowerManager.instance.bossLife), 3);
		Assert.True(boss.transform.position.x > x + 1.5f);

		// A power of 90 matches the 0.9 left on the bar. The loop is capped at 120 frames so a
		// surviving boss fails the assertion instead of hanging.
		WeaponManager.instance.weaponKiBlastPower = 90;
		WeaponManager.instance.fireKiBlast();
		for(int i = 0; i < 120 && boss != null; i++) Engine.frame();
		// Unity's overloaded equality makes a destroyed component compare equal to null.
		Assert.True(boss == null);
		Assert.False(PowerManager.instance.bossLife.enabled);
		// Killing the boss must award 30 coins and spawn a "Bomp" clone. A second later the next
		// boss must be present with its life bar shown again.
		Assert.Equal("30", ScoreManager.instance.txtCoin.text);
		Assert.Contains(Engine.sceneObjects, go => go.name == "Bomp(Clone)");
		Engine.run(1f);
		Assert.NotNull(find<EnemyBoss2>());
		Assert.True(PowerManager.instance.bossLife.enabled);
	}

	[Fact]
	public void aSurvivingBossEndsTheKamehamehaAndEqualPowerKills() {
		play(true);
		Engine.run(3f);
		WeaponManager weapons = WeaponManager.instance;
		weapons.fireKamehameha();
		// One beam removes half the bar. A boss that survives it ends the beam early.
		Engine.run(1.3f);
		Assert.False(weapons.isFiring());
		Assert.False(weapons.weaponKamehamehaLine.activeSelf);
		Assert.Equal(0.5f, bar(PowerManager.instance.bossLife), 3);

		// The second beam's power equals the remaining half, and that must kill the boss. The beam
		// then goes on firing.
		weapons.fireKamehameha();
		Engine.run(1.3f);
		Assert.Null(find<EnemyBoss>());
		Assert.True(weapons.isFiring());
	}

	[Theory]
	[InlineData(1, 3, 0)]
	[InlineData(2, 2, 0)]
	[InlineData(3, 5, 0)]
	[InlineData(4, 4, 0)]
	[InlineData(5, 4, 1)]
	[InlineData(6, 5, 1)]
	[InlineData(7, 6, 2)]
	[InlineData(8, 6, 4)]
	[InlineData(9, 6, 4)]
	[InlineData(12, 6, 4)]
	public void eachBossFiresItsOwnPattern(int index, int shots, int recalls) {
		play();
		Config.setPauseGame();
		// Bosses are 1-based in the data rows and 0-based in the array.
		GameObject boss = Object.Instantiate(EnemyWeaponManager.instance.bosses[index - 1], new Vector3(0f, 0f, 0f), Quaternion.identity);
		boss.GetComponent<EnemyBoss>().startEnemy();
		Engine.run(5.1f);
		Assert.Equal(recalls, all<WeaponDragonRecallEnemy>().Length);
		// Recall objects are counted among EnemyWeapon, so they are subtracted to leave plain
		// shots.
		Assert.Equal(shots, all<EnemyWeapon>().Length - recalls);
	}

	[Fact]
	public void killedEnemyHidesAndReturnsWithFullLifeWhileTheUfoFires() {
		load("Stage");
		// CancelInvoke stops every Invoke scheduled on that manager.
		EnemyWeaponManager.instance.CancelInvoke();
		// The UFO is excluded because it keeps firing, which is what the 4.1 s check relies on.
		EnemyFire enemy = all<EnemyFire>().First(e => !(e is EnemyFireUFO));
		Engine.run(4.1f);
		Assert.NotEmpty(all<EnemyWeapon>());

		WeaponManager.instance.weaponKiBlastPower = 20;
		Object.Instantiate(WeaponManager.instance.weaponKiBlast, enemy.transform.position, Quaternion.identity);
		// At power 20 the first blast leaves the enemy active and the second hides it. After 10.1
		// s it is back with full life, so one blast is again not enough.
		Engine.frame();
		Assert.True(enemy.gameObject.activeSelf);
		Object.Instantiate(WeaponManager.instance.weaponKiBlast, enemy.transform.position, Quaternion.identity);
		Engine.frame();
		Assert.False(enemy.gameObject.activeSelf);

		Engine.run(10.1f);
		Assert.True(enemy.gameObject.activeSelf);
		Object.Instantiate(WeaponManager.instance.weaponKiBlast, enemy.transform.position, Quaternion.identity);
		Engine.frame();
		Assert.True(enemy.gameObject.activeSelf);
	}
	#endregion

	#region Hero
	static void shootHero(GameObject shot) {
		Vector3 hero = Hero.instance.transform.position;
		// The shot is placed one unit to the right of the hero, and 0.2 s lets it reach him.
		Object.Instantiate(shot, new Vector3(hero.x + 1f, hero.y, 0f), Quaternion.identity);
		Engine.run(0.2f);
	}

	[Fact]
	public void enemyShotTakesLifeAndPushesTheHeroBack() {
		play();
		shootHero(EnemyWeaponManager.instance.weapon1);
		// A plain shot takes 0.4 of the life bar, pushes the hero to x = -7.5 and is used up.
		Assert.Equal(0.6f, bar(PowerManager.instance.lifeLine), 3);
		Assert.Equal(-7.5f, Hero.instance.transform.position.x, 3);
		Assert.Empty(all<EnemyWeapon>());
	}

	[Fact]
	public void dragonRecallFacesLeftAndDoesNotPushAFiringHero() {
		play();
		WeaponManager.instance.fireKamehameha();
		GameObject recall = ((EnemyBoss5)EnemyWeaponManager.instance.bosses[4].GetComponent<EnemyBoss>()).blackDragonRecall;
		shootHero(recall);
		// The recall takes 0.6 of the bar but leaves a firing hero at -6, where the plain shot
		// pushed him to -7.5.
		Assert.Equal(0.4f, bar(PowerManager.instance.lifeLine), 3);
		Assert.Equal(-6f, Hero.instance.transform.position.x, 3);
	}

	[Fact]
	public void powerRestoresEachSecondSpendingIsRefusedAndUnlimitedLasts() {
		play();
		PowerManager power = PowerManager.instance;
		// Power starts at 100. Spending 60 leaves 40, so 50 is refused and nothing is taken. One
		// second restores 5, giving 45.
		Assert.True(power.decreasePower(60));
		Assert.False(power.decreasePower(50));
		Assert.Equal(40, power.getCurrentPower());
		Engine.run(1.1f);
		Assert.Equal(45, power.getCurrentPower());

		power.startUnlimitedPower();
		power.startUnlimitedLife();
		Assert.True(power.decreasePower(1000));
		Assert.True(power.decreaseLife(1000));
		Assert.True(Hero.instance.unlimitedLifeEffect.activeSelf);
		// Both unlimited modes must run out by 10.1 s, and the life effect must hide with them.
		Engine.run(10.1f);
		Assert.False(power.decreasePower(1000));
		Assert.False(Hero.instance.unlimitedLifeEffect.activeSelf);
	}

	[Fact]
	public void fatalHitTransformsBackThenShowsSaveMeThenKillsAfterASave() {
		PlayerPrefs.SetInt("ssj_level_0", 1);
		PlayerPrefs.SetInt("current_stage", 2);
		play();
		PowerManager power = PowerManager.instance;
		// These two hits, 105 in all, still return true. The hero drops from level 1 to 0, and the
		// bar ends at 0.1.
		Assert.True(power.decreaseLife(60));
		Assert.True(power.decreaseLife(45));
		Assert.Equal(0, GameManager.instance.getCurrentSuperSaiyanLevel());
		Assert.Equal(0.1f, bar(power.lifeLine), 3);

		// The next hit is fatal and returns false. It opens SaveMePanel and stops play.
		Assert.False(power.decreaseLife(10));
		Assert.True(find<SaveMePanel>().gameObject.activeSelf);
		Assert.False(Config.isPlayingGame());

		find<SaveMePanel>().processSaveMe();
		// After the save, 1000 damage is still absorbed. After 5.1 s the same hit kills, removes
		// the hero and steps stage 2 back to 1.
		Assert.True(power.decreaseLife(1000));
		Engine.run(5.1f);
		Assert.False(power.decreaseLife(1000));
		Assert.True(Hero.instance == null);
		Assert.Equal(1, Config.getCurrentStage());
		Config.setCurrentStageBack();
		// Two steps back from stage 1 stop at 0, which is the lower bound.
		Config.setCurrentStageBack();
		Assert.Equal(0, Config.getCurrentStage());
		Engine.run(2.6f);
		Assert.True(ScoreManager.instance.gameScorePanel.activeSelf);
	}
	#endregion

	#region Save me
	static SaveMePanel dieOnce() {
		// One frame lets the panel be found after the fatal hit.
		PowerManager.instance.decreaseLife(1000);
		Engine.frame();
		return find<SaveMePanel>();
	}

	[Fact]
	public void saveMeRevivesForCoins() {
		PlayerPrefs.SetInt("total_coin", 600);
		play();
		SaveMePanel panel = dieOnce();
		panel.ClickSaveMeByCoin(500);
		// 600 coins minus the 500 spend leaves 100. A revive refills the life bar to 1.
		Assert.Equal(100, coins);
		Assert.False(panel.gameObject.activeSelf);
		Assert.True(Config.isPlayingGame());
		Assert.True(GameManager.instance.isSavedMe());
		Assert.Equal(1f, bar(PowerManager.instance.lifeLine));

		// The tally adds to what is left after the spend, not to the total at the stage's start.
		GameManager.instance.endGame();
		Engine.run(3f);
		// A tally of 120 means 20 was added to the 100 left, not to the 600 held at the start.
		Assert.Equal(120, coins);
	}

	[Fact]
	public void saveMeSaysNotEnoughCoinThenRevivesAfterAVideo() {
		PlayerPrefs.SetInt("total_coin", 499);
		play();
		SaveMePanel panel = dieOnce();
		panel.ClickSaveMeByCoin(500);
		Assert.Equal("Not enough coin!", panel.messageTxt.text);
		Assert.True(panel.messagePanel.activeSelf);
		// A refused spend leaves the 499 coins untouched.
		Assert.Equal(499, coins);

		panel.ClickCloseMessage();
		AdsManager.initVideoAds();
		panel.ClickWatchVideo();
		// 2.1 s covers the rewarded video before the revive takes effect.
		Engine.run(2.1f);
		Assert.Equal("rewarded video", AdsManager.shown.Last());
		Assert.True(GameManager.instance.isSavedMe());
		Assert.True(Config.isPlayingGame());
	}

	[Fact]
	public void closingSaveMeEndsTheGame() {
		play();
		dieOnce().ClickCloseSaveMe();
		Assert.False(Config.isPlayingGame());
		Assert.True(ScoreManager.instance.gameScorePanel.activeSelf);
	}
	#endregion

	#region Score and stage
	[Fact]
	public void stageTallyAddsLevelBonusCoinsAndBossBonusToTheSavedTotal() {
		PlayerPrefs.SetInt("total_coin", 100);
		PlayerPrefs.SetInt("current_stage", 2);
		play();
		ScoreManager score = ScoreManager.instance;
		score.increaseCoin(35);
		Assert.Equal("35", score.txtCoin.text);
		GameManager.instance.endGame();
		Engine.run(3f);

		// Worked total: level bonus 60 for stage 2 plus 35 picked up gives 95 earned. Added to the
		// saved 100, that makes 195. The tally also freezes time and shows an ad.
		Assert.Equal(195, coins);
		Assert.Equal("60", score.txtLevelBonusCoin.text.Trim());
		Assert.Equal("35", score.txtPanelCoin.text.Trim());
		Assert.Equal("95", score.txtCurrentCoin.text.Trim());
		Assert.Equal("195", score.txtTotalCoin.text.Trim());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("ad", AdsManager.shown.Last());
	}

	[Fact]
	public void doubleCoinDoublesPickupsAndMagnetLastsFifteenSeconds() {
		PlayerPrefs.SetInt("is_double_coin", 1);
		play();
		ScoreManager.instance.increaseCoin(3);
		// Double coin turns a pickup of 3 into 6.
		Assert.Equal("6", ScoreManager.instance.txtCoin.text);

		ScoreManager.instance.startMagnet();
		Engine.run(10f);
		// Restarting at 10 s resets the timer. The magnet is still on at 20 s and off by 25.1 s,
		// 15 s after the last start.
		ScoreManager.instance.startMagnet();
		Engine.run(10f);
		Assert.True(Config.isMagnet);
		Engine.run(5.1f);
		Assert.False(Config.isMagnet);
	}

	[Fact]
	public void playStartsAtTheChosenLevelAndTheLastBossClearsTheStage() {
		PlayerPrefs.SetInt("character_index", 1);
		PlayerPrefs.SetInt("ssj_level_1", 2);
		play(true);
		// The Super Saiyan level is read from the pref keyed by character_index, so ssj_level_1
		// applies here.
		Assert.Equal(2, GameManager.instance.getCurrentSuperSaiyanLevel());
		Assert.True(Config.isPlayingGame());
		Assert.False(PowerManager.instance.bossLife.enabled);

		// With power 1000 every boss dies from one blast, and 2.5 s is given for each kill and the
		// next boss's arrival. After boss 12 the stage must become 1, play must stop and the score
		// panel must show.
		WeaponManager.instance.weaponKiBlastPower = 1000;
		Engine.run(2.1f);
		for(int i = 1; i <= 12; i++) {
			Assert.Equal("EnemyBoss" + i, find<EnemyBoss>().GetType().Name);
			WeaponManager.instance.fireKiBlast();
			Engine.run(2.5f);
		}
		Assert.Equal(1, Config.getCurrentStage());
		Assert.Equal(12, EnemyWeaponManager.instance.getNumOfBosses());
		Assert.True(ScoreManager.instance.gameScorePanel.activeSelf);
		Assert.False(Config.isPlayingGame());
	}
	#endregion
}
