using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of each scene that the scripts load and fills their public fields, as the
/// scene files would.
/// </summary>
public static class Scenes {

	// Starts the game afresh at the Title scene.
	public static void start() {
		Engine.reset();
		Engine.buildScene = build;
		Application.LoadLevel("Title");
	}

	public static void build(string name) {
		switch(name) {
			case "Title": title(); break;
			case "Market": market(); break;
			case "BuyCoin": add<BuyCoinHandler>("Buy coin"); break;
			case "FreeCoin": freeCoin(); break;
			case "Main": case "Stage": play(); break;
		}
	}

	#region Scenes
	static void title() {
		TitleCanvasEventHandler title = add<TitleCanvasEventHandler>("Title");
		title.toggleSoundOb = add<Toggle>("Sound", true, title.gameObject).gameObject;
		title.toggleMusicOb = add<Toggle>("Music", true, title.gameObject).gameObject;
		fill(title);
	}

	static void market() {
		MarketEventHandler market = add<MarketEventHandler>("Market");
		market.heroRect = new GameObject("Hero grid");
		market.heroBoxes = new HeroSelectBox[3];
		market.characterScrollRects = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			market.heroBoxes[i] = add<HeroSelectBox>("Hero " + (i + 1), true, market.heroRect);
			market.heroBoxes[i].characterIndex = i;
			label("Hero " + (i + 1), "Hero " + (i + 1), market.heroBoxes[i].gameObject);
			market.heroBoxes[i].selectedFrame = label("Hero " + (i + 1) + " frame", "chosen", market.heroBoxes[i].gameObject);
			market.characterScrollRects[i] = label("Levels", "Hero " + (i + 1) + " levels", market.gameObject);
			market.characterScrollRects[i].SetActive(false);
		}
		fill(market);

		// The box starts inactive, after the market, which shows it in its Start.
		MessageBox box = add<MessageBox>("Message box", false);
		box.okBtn = add<Button>("OK", true, box.gameObject);
		box.okTxt = add<Text>("OK text", true, box.okBtn.gameObject);
		fill(box);
		market.messageBoxOb = box.gameObject;
	}

	static void freeCoin() {
		fill(add<TestCanvasHandler>("Coin info"));
		SpecialOfferBox offer = add<SpecialOfferBox>("Install offer", false);
		fill(offer);
		offer.infoTxt.text = "Install and get 1000 coins";
	}

	static void play() {
		GameManager game = add<GameManager>("Game");
		Hero hero = add<Hero>("Hero");
		hero.transform.position = new Vector3(-6f, Config.heroLinesY[1], 0f);
		collider(hero.gameObject, 1f, 2f);
		fill(hero);
		hero.unlimitedPowerEffect.SetActive(false);
		hero.unlimitedLifeEffect.SetActive(false);
		hero.powerUpEffect.SetActive(false);
		game.hero = hero.gameObject;

		SoundManager sound = add<SoundManager>("Sound");
		sound.toggleSoundOb = add<Toggle>("Sound", true, sound.gameObject).gameObject;
		sound.toggleMusicOb = add<Toggle>("Music", true, sound.gameObject).gameObject;
		fill(sound);

		PowerManager power = add<PowerManager>("Power");
		power.powerRestoreStep = 5;
		fill(power);

		ScoreManager score = add<ScoreManager>("Score");
		fill(score);
		score.gameScorePanel.SetActive(false);

		weapons(add<WeaponManager>("Weapons"));

		EnemyWeaponManager enemies = add<EnemyWeaponManager>("Enemy weapons");
		enemies.weapon1 = shot<EnemyWeapon>("enemyweapon", 0.15f, 0.5f, 20);
		enemies.weapon2 = shot<EnemyWeapon>("enemyweapon", 0.15f, 0.5f, 20);
		enemies.weapon3 = shot<EnemyWeapon>("enemyweapon", 0.2f, 0.5f, 25);
		GameObject blackDragonRecall = shot<WeaponDragonRecallEnemy>("enemyweapon", 0.1f, 1.5f, 30);
		enemies.bosses = new GameObject[12];
		for(int i = 0; i < 12; i++) {
			enemies.bosses[i] = Engine.prefab("Boss " + (i + 1));
			Component boss = enemies.bosses[i].AddComponent(typeof(EnemyBoss).Assembly.GetType("EnemyBoss" + (i + 1)));
			FieldInfo recall = boss.GetType().GetField("blackDragonRecall");
			if(recall != null) recall.SetValue(boss, blackDragonRecall);
			// As tall as the three lanes
			collider(enemies.bosses[i], 2f, 8f);
		}

		add<EffectManager>("Effects").bomp = Engine.prefab("Bomp");

		GamePadEventHandler pad = add<GamePadEventHandler>("Game pad");
		pad.saveMePanel = add<SaveMePanel>("Save me", false);
		pad.saveMePanel.savePanel = label("Save me", "Save me for 500 coins or a video", pad.saveMePanel.gameObject);
		pad.saveMePanel.messagePanel = child("Message", pad.saveMePanel.gameObject);
		pad.saveMePanel.messageTxt = add<Text>("Message", true, pad.saveMePanel.messagePanel);

		collider(add<EnemyFire>("Enemy").gameObject, 1.5f, 1.5f);
		collider(add<EnemyFireUFO>("UFO").gameObject, 1.5f, 1.5f);
	}

	static void weapons(WeaponManager w) {
		w.weaponKiBlast = shot<WeaponKiBlast>("weapon_kiblast", 0.2f, 0.5f);
		w.weaponKiBlastPower = 10;
		w.weaponConKameha = shot<WeaponConKameha>("weapon_conkameha", 0.2f, 0.5f);
		w.weaponConKamehaPower = 10;
		w.weaponKamehamehaStart = new GameObject("Kamehameha start");
		w.weaponKamehamehaStart.AddComponent<Animation>();
		w.weaponKamehamehaBomp = new GameObject("Kamehameha bomp");
		w.weaponKamehamehaLine = new GameObject("Kamehameha");
		w.weaponKamehamehaLine.tag = "weapon_kamehameha";
		collider(w.weaponKamehamehaLine, 50f, 1f);
		w.weaponKamehamehaPower = 50;
		w.weaponFinalFlashBomp = shot<Weapon>("weapon_finalflash", 0f, 50f);
		w.weaponFinalFlashPower = 60;
		w.weaponGogetaKameha = shot<Weapon>("weapon_gogetakameha", 0f, 50f);
		w.weaponGogetaKamehaPower = 80;
		w.weaponGohanKameha = shot<Weapon>("weapon_gohankameha", 0f, 50f);
		w.weaponGohanKamehaPower = 70;
		w.weaponDragonRecall = shot<WeaponDragonRecall>("weapon_dragonrecall", 0.1f, 1.5f);
		w.weaponDragonRecallPower = 20;
		w.weaponDragonGolden = shot<WeaponDragonRecall>("weapon_dragongolden", 0.1f, 1.5f);
		w.weaponDragonGoldenPower = 30;
		w.weaponMonkeyRecall = shot<WeaponMonkeyRecall>("weapon_monkeyrecall", 0.1f, 1.5f);
		w.weaponMonkeyRecallPower = 20;
		w.weaponTrunkSword = shot<Weapon>("weapon_sword", 0f, 4f);
		w.weaponTrunkSwordPower = 40;
		w.weaponCyberSword = shot<WeaponKiBlast>("weapon_cybersword", 0.2f, 1f);
		w.weaponCyberSwordPower = 15;
		w.weaponConSword = shot<WeaponConKameha>("weapon_consword", 0.2f, 0.5f);
		w.weaponConSwordPower = 10;
		w.weaponBrolyKiBlast = shot<WeaponKiBlast>("weapon_brolykiblast", 0.2f, 0.5f);
		w.weaponBrolyKiBlastPower = 15;
		w.weaponBigKi = shot<Weapon>("weapon_bigki", 0f, 50f);
		w.weaponBigKiPower = 50;
		w.weaponCyberBigKi = shot<WeaponKiBlast>("weapon_cyberbigki", 0.2f, 1f);
		w.weaponCyberBigKiPower = 20;
		w.weaponConBigKi = shot<WeaponConKameha>("weapon_conbigki", 0.2f, 0.5f);
		w.weaponConBigKiPower = 10;
	}
	#endregion

	#region Helpers
	static GameObject child(string name, GameObject parentOb, bool active = true) {
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if(parentOb != null) go.transform.parent = parentOb.transform;
		return go;
	}

	static T add<T>(string name, bool active = true, GameObject parentOb = null) where T : Component {
		return child(name, parentOb, active).AddComponent<T>();
	}

	static GameObject label(string name, string text, GameObject parentOb) {
		Text label = add<Text>(name, true, parentOb);
		label.text = text;
		return label.gameObject;
	}

	static void collider(GameObject go, float width, float height) {
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
	}

	// A shot's prefab: flies right (hero) or left (enemy) by speed each frame; a width of 50 is a beam.
	static GameObject shot<T>(string tag, float speed, float width, int power = 0) where T : Weapon {
		GameObject prefab = Engine.prefab(tag);
		prefab.tag = tag;
		T weapon = prefab.AddComponent<T>();
		weapon.moveSpeed = new Vector3(speed, 0f, 0f);
		if(weapon is EnemyWeapon) (weapon as EnemyWeapon).power = power;
		collider(prefab, width, width >= 50f ? 1f : width);
		return prefab;
	}

	/// <summary>
	/// Fills a script's empty UI fields by their type, each with an object of the field's name under
	/// the script's object.
	/// </summary>
	public static void fill(MonoBehaviour script) {
		foreach(FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if(f.GetValue(script) != null) continue;

			if(f.FieldType == typeof(GameObject)) {
				f.SetValue(script, child(f.Name, script.gameObject));
			} else if(typeof(Component).IsAssignableFrom(f.FieldType)) {
				f.SetValue(script, child(f.Name, script.gameObject).AddComponent(f.FieldType));
			} else if(f.FieldType == typeof(AudioSource[])) {
				AudioSource[] tracks = new AudioSource[3];
				for(int i = 0; i < tracks.Length; i++) tracks[i] = add<AudioSource>(f.Name + " " + i, true, script.gameObject);
				f.SetValue(script, tracks);
			}
		}
	}
	#endregion
}
