/*
 * Drives the menu scripts through clicks, held keys and stepped time, then checks what each leaves
 * behind: panels shown or hidden, PlayerPrefs values, the loaded level name, audio state and time
 * scale. Each test builds its own objects with Make and Obj and wires the public fields a script
 * reads. It then steps time with Play or Time.Frame before asserting. Tests that reach VFXManager
 * or BGMManager call Scenes.Persistent first, and a frame runs before the manager instances are
 * used.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	/// <summary>
	/// Two phases share one test. The splash runs with no avatar flag and goes to Level1Name. The
	/// title is built after PREFS_IS_AVATAR_SELECTED is set to 1 and goes to Level2Name.
	/// </summary>
	[Fact]
	public void SplashFadesInAndLoadsTheAvatarLevelUntilAnAvatarIsChosen() {
		UITexture splash = Make<UITexture>("Splash");
		SplashScript script = splash.gameObject.AddComponent<SplashScript>();
		script.textureSplash = splash;
		script.Level1Name = "Avatar";
		script.Level2Name = "Garage";
		Play(0.5f);
		// Half a second in, the alpha is expected part way up, so the fade is checked without
		// pinning its curve; 2.1 seconds in all is enough for the level load.
		Assert.InRange(splash.alpha, 0.3f, 0.6f);
		Play(1.6f);
		Assert.Equal("Avatar", Application.loadedLevelName);

		// The flag is written before SplashTitle is added, so it is in place from the title's
		// first frame and Garage is expected instead of Avatar.
		PlayerPrefs.SetInt(GameData.PREFS_IS_AVATAR_SELECTED, 1);
		UITexture logo1 = Make<UITexture>("Logo1");
		UITexture logo2 = Make<UITexture>("Logo2");
		SplashTitle title = logo1.gameObject.AddComponent<SplashTitle>();
		title.textureLogo1 = logo1;
		title.textureLogo2 = logo2;
		title.Level1Name = "Avatar";
		title.Level2Name = "Garage";
		// Counting from here, logo1 is mid-fade at 2.5 s, logo2 has begun to show by 4.5 s, and
		// the Garage load has happened by 11 s.
		Play(2.5f);
		Assert.InRange(logo1.alpha, 0.3f, 0.7f);
		Play(2f);
		Assert.True(logo2.alpha > 0f);
		Play(6.5f);
		Assert.Equal("Garage", Application.loadedLevelName);
	}

	[Fact]
	public void ChoosingAnAvatarStoresItStopsTheVoiceAndLoadsTheLevel() {
		Scenes.Persistent();
		Time.Frame(Dt);
		VFXManager.instance.PlayKayVoice();
		SelAvatarButton kay = Make<SelAvatarButton>("Kay");
		kay.avatarId = GameData.TWIN_KAY_ID;
		kay.levelName = "Garage";
		Click(kay);
		Assert.False(VFXManager.instance.audio.isPlaying);
		Assert.Equal(GameData.TWIN_KAY_ID, PlayerPrefs.GetInt(GameData.PREFS_SELECTED_AVATAR, 0));
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_IS_AVATAR_SELECTED, 0));
		Assert.Equal("Garage", Application.loadedLevelName);

		// ShowCurrentAvatarButton is expected to read the stored avatar on its first frame,
		// leaving only Kay's button active.
		ShowCurrentAvatarButton show = Make<ShowCurrentAvatarButton>();
		show.JayButton = Obj("Jay");
		show.KayButton = Obj("Kay");
		Time.Frame(Dt);
		Assert.True(show.KayButton.activeSelf && !show.JayButton.activeSelf);
	}

	[Fact]
	public void AvatarChangePopupSwitchesJayAndKayOrCloses() {
		GameObject panel = Obj("PopupPanel");
		AvatarChangeButton open = Make<AvatarChangeButton>("Change");
		open.PopupPanel = panel;
		open.PopupAvatarChange = Obj("PopupAvatarChange");
		open.PopupPurchase = Obj("PopupPurchase");
		open.PopupNotEnough = Obj("PopupNotEnough");
		open.msgTexture = Make<UITexture>("Msg");
		open.msg = new Texture();
		panel.SetActive(false);
		Click(open);
		Assert.True(panel.activeSelf && open.PopupAvatarChange.activeSelf);
		Assert.False(open.PopupPurchase.activeSelf || open.PopupNotEnough.activeSelf);
		Assert.Same(open.msg, open.msgTexture.mainTexture);

		AvatarChangeYesButton yes = Make<AvatarChangeYesButton>("Yes");
		yes.PanelPopup = panel;
		yes.JayButton = Obj("Jay");
		yes.KayButton = Obj("Kay");
		yes.textureSelAvatar = Make<UITexture>("Avatar");
		yes.avatars = new Texture[] { new Texture(), new Texture() };
		// The first Yes is expected to switch to Kay and show avatars[1]. The second switches back
		// and shows avatars[0], so Yes toggles the twin rather than setting one.
		Click(yes);
		Assert.Equal(GameData.TWIN_KAY_ID, PlayerPrefs.GetInt(GameData.PREFS_SELECTED_AVATAR, 0));
		Assert.True(yes.KayButton.activeSelf);
		Assert.False(yes.JayButton.activeSelf || panel.activeSelf);
		Assert.Same(yes.avatars[1], yes.textureSelAvatar.mainTexture);
		Click(yes);
		Assert.Same(yes.avatars[0], yes.textureSelAvatar.mainTexture);

		AvatarChangeNoButton no = Make<AvatarChangeNoButton>("No");
		no.PanelPopup = panel;
		no.PanelSelf = open.PopupAvatarChange;
		// The popup is reopened before No. No closes both panels and leaves the stored avatar
		// where the second Yes put it, Jay.
		Click(open);
		Click(no);
		Assert.False(panel.activeSelf || open.PopupAvatarChange.activeSelf);
		Assert.Equal(GameData.TWIN_JAY_ID, PlayerPrefs.GetInt(GameData.PREFS_SELECTED_AVATAR, 0));
	}

	[Fact]
	public void MusicAndSoundButtonsShowToggleAndStoreTheirState() {
		Scenes.Persistent();
		// Sound is stored as off and music is not stored, so the first frame is expected to show
		// music on and sound off.
		PlayerPrefs.SetInt(GameData.PREFS_SOUND_STATE, 0);
		MusicButton music = Make<MusicButton>("Music");
		music.OnButton = Obj("MusicOn");
		music.OffButton = Obj("MusicOff");
		SoundButton sound = Make<SoundButton>("Sound");
		sound.OnButton = Obj("SoundOn");
		sound.OffButton = Obj("SoundOff");
		Time.Frame(Dt);
		Assert.True(music.OnButton.activeSelf && sound.OffButton.activeSelf);
		Assert.False(music.OffButton.activeSelf || sound.OnButton.activeSelf);

		AudioSource bgm = BGMManager.instance.audio;
		// A loop is playing when music is switched off, so the stop can be observed. PlayWin
		// afterwards checks that nothing starts while music is off.
		BGMManager.instance.PlayDanceLoop();
		Click(music);
		Assert.False(bgm.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 1));
		Assert.True(music.OffButton.activeSelf);
		BGMManager.instance.PlayWin();
		Assert.False(bgm.isPlaying);
		Click(music);
		Assert.True(bgm.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE, 0));
		Assert.True(music.OnButton.activeSelf);

		Click(sound);
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE, 0));
		Assert.True(sound.OnButton.activeSelf);
		Assert.False(sound.OffButton.activeSelf);
	}

	[Fact]
	public void ControlSwitchesTiltAndTouchAndQualitySwitchesCameras() {
		ControlButton control = Make<ControlButton>("Control");
		control.TiltButton = Obj("Tilt");
		control.TouchButton = Obj("Touch");
		GameQualityManager quality = Make<GameQualityManager>("Quality");
		quality.HighQualityCam = Obj("HighCam");
		quality.SimpleQualityCam = Obj("SimpleCam");
		quality.isHighQuality = false;
		Time.Frame(Dt);
		Assert.True(control.TiltButton.activeSelf && quality.HighQualityCam.activeSelf);
		Assert.False(control.TouchButton.activeSelf || quality.SimpleQualityCam.activeSelf);

		// Nothing was stored for control, so tilt shows first, and each click flips between
		// TOUCH_ID and TILT_ID.
		Click(control);
		Assert.Equal(GameData.TOUCH_ID, PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL, 0));
		Assert.True(control.TouchButton.activeSelf && !control.TiltButton.activeSelf);
		Click(control);
		Assert.Equal(GameData.TILT_ID, PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL, 0));

		Click(quality);
		Assert.True(quality.SimpleQualityCam.activeSelf && !quality.HighQualityCam.activeSelf);
		Click(quality);
		Assert.True(quality.HighQualityCam.activeSelf);
	}

	[Fact]
	public void SettingsOpensOverTheGarageAndBackClosesItOnClickOrEscape() {
		GameObject garage = Obj("PanelGarage");
		GameObject settings = Obj("PanelSettings");
		settings.SetActive(false);
		// The settings panel starts hidden. Opening it hides the garage, and Back restores the
		// pair, first by a click and later by a held Escape key over one frame.
		SettingsButton open = Make<SettingsButton>("Settings", garage);
		open.PanelGarage = garage;
		open.PanelSettings = settings;
		CloseCurrentScreenBackButton back = Make<CloseCurrentScreenBackButton>("Back", settings);
		back.currentPanel = settings;
		back.otherPanel = garage;
		Click(open);
		Assert.True(settings.activeSelf && !garage.activeSelf);
		Click(back);
		Assert.True(garage.activeSelf && !settings.activeSelf);

		Click(open);
		Time.Frame(Dt);
		Assert.True(settings.activeSelf);
		Input.heldKeys.Add(KeyCode.Escape);
		Time.Frame(Dt);
		Assert.True(garage.activeSelf && !settings.activeSelf);
	}

	[Fact]
	public void SceneButtonsLoadTheirLevelAndExitQuits() {
		AvatarSceneButton avatar = Make<AvatarSceneButton>();
		avatar.levelName = "Avatar";
		Click(avatar);
		Assert.Equal("Avatar", Application.loadedLevelName);
		CreditsButton credits = Make<CreditsButton>();
		credits.levelName = "Credits";
		Click(credits);
		Assert.Equal("Credits", Application.loadedLevelName);
		LoadScene load = Make<LoadScene>();
		load.levelName = "Menu";
		Click(load);
		Assert.Equal("Menu", Application.loadedLevelName);
		LoadSceneButton loadButton = Make<LoadSceneButton>();
		loadButton.levelName = "Garage";
		Click(loadButton);
		Assert.Equal("Garage", Application.loadedLevelName);
		// SceneLoading needs no click: one frame after its levelName is set, that level is loaded.
		SceneLoading loading = Make<SceneLoading>();
		loading.levelName = "Map";
		Time.Frame(Dt);
		Assert.Equal("Map", Application.loadedLevelName);

		Click(Make<ExitYesButton>());
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void SkipStopsTheMusicAndQuitOrRestartSetTimeBackToOne() {
		Scenes.Persistent();
		Time.Frame(Dt);
		BGMManager.instance.PlayDanceLoop();
		SkipButton skip = Make<SkipButton>();
		skip.levelName = "Garage";
		Click(skip);
		Assert.False(BGMManager.instance.audio.isPlaying);
		Assert.Equal("Garage", Application.loadedLevelName);

		// Time scale is zeroed before each click, so the assertion shows that the button itself
		// puts it back to 1.
		Time.timeScale = 0f;
		QuitButton quit = Make<QuitButton>();
		quit.levelName = "Menu";
		Click(quit);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Menu", Application.loadedLevelName);

		Time.timeScale = 0f;
		// Race is loaded first, so RestartButton, with no levelName set, is expected to reload the
		// level already current.
		Application.LoadLevel("Race");
		Click(Make<RestartButton>());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Race", Application.loadedLevelName);
	}

	[Fact]
	public void RaceTypeIsStoredWithTheMapShownAndMapBackLeavesOnClickOrEscape() {
		GameObject race = Obj("PanelRace");
		GameObject loading = Obj("PanelLoading");
		GameObject map = Obj("PanelMap");
		map.SetActive(false);
		RaceTypeButton time = Make<RaceTypeButton>("Time", race);
		time.raceType = GameData.RACE_TYPE_TIME;
		time.PanelRace = race;
		time.PanelLoading = loading;
		time.PanelMap = map;
		Click(time);
		Assert.Equal(GameData.RACE_TYPE_TIME, PlayerPrefs.GetInt(GameData.PREFS_RACE_TYPE, 0));
		Assert.True(map.activeSelf);
		Assert.False(race.activeSelf || loading.activeSelf);

		MapBackbutton back = Make<MapBackbutton>("Back", map);
		back.levelName = "Menu";
		// With no key held, the back button loads nothing and the level name stays as the test
		// began. A held Escape then loads Menu.
		Time.Frame(Dt);
		Assert.Equal("Fresh", Application.loadedLevelName);
		Input.heldKeys.Add(KeyCode.Escape);
		Time.Frame(Dt);
		Assert.Equal("Menu", Application.loadedLevelName);
		// A second back button made with only a name does not load on a frame alone, even with
		// Escape still held; a click does.
		back = Make<MapBackbutton>("Back");
		back.levelName = "Garage";
		Time.Frame(Dt);
		Assert.Equal("Menu", Application.loadedLevelName);
		Click(back);
		Assert.Equal("Garage", Application.loadedLevelName);
	}

	[Fact]
	public void PauseFreezesTimeAndResumeUndoesIt() {
		GameObject game = Obj("PanelGame");
		GameObject pause = Obj("PanelPause");
		pause.SetActive(false);
		PauseButton pauseButton = Make<PauseButton>("Pause", game);
		pauseButton.GamePanel = game;
		pauseButton.PausePanel = pause;
		ResumeButton resume = Make<ResumeButton>("Resume", pause);
		resume.GamePanel = game;
		resume.PausePanel = pause;
		// One frame runs before Escape is held. Play then continues with the key down until time
		// scale is 0 and only the pause panel shows.
		Time.Frame(Dt);
		Input.heldKeys.Add(KeyCode.Escape);
		Play(2 * Dt);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(pause.activeSelf);
		Assert.False(game.activeSelf);
		Click(resume);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(game.activeSelf && !pause.activeSelf);
	}

	[Fact]
	public void CreditsPlayTheDanceLoopScrollUpAndWrap() {
		Scenes.Persistent();
		CreditsLoop credits = Make<CreditsLoop>();
		// A second of play is expected to start the looping dance clip on BGMManager and move the
		// credits up from their start.
		Play(1f);
		AudioSource bgm = BGMManager.instance.audio;
		Assert.True(bgm.isPlaying && bgm.loop);
		Assert.Same(BGMManager.instance.danceLoop, bgm.clip);
		Assert.True(credits.transform.localPosition.y > -700f);
		// Pushing y just past 801 is expected to wrap the credits back below -699 within one
		// frame.
		credits.transform.localPosition = new Vector3(-600f, 801f, 0f);
		Time.Frame(Dt);
		Assert.True(credits.transform.localPosition.y < -699f);
	}
}
