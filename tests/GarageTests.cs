/*
 * Drives the garage built by Scenes.BuildGarage: one frame runs its setup, then Scenes.Click
 * presses buttons. The tests check which car and colour show, the camera's zoom, coins and popups,
 * and what is saved in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest {

	[Fact]
	public void GarageButtonsBrowseCarsAndColoursAndZoom() {
		Scenes.Garage g = Scenes.BuildGarage();
		Time.Frame(Dt);
		GameObject[] cars = g.manager.vehicles;
		Assert.True(cars[0].activeSelf && !cars[1].activeSelf);
		// Previous from the first car wraps to the fifth; two nexts then go 4 to 0 to 1.
		Scenes.Click(g.prevVeh);
		Assert.True(cars[4].activeSelf && !cars[0].activeSelf);
		Scenes.Click(g.nextVeh);
		Scenes.Click(g.nextVeh);
		Assert.True(cars[1].activeSelf);

		// The material is read once; the colour clicks change this same material's colour.
		Material body = cars[1].GetComponent<MyVehicleProp>().body.renderer.material;
		Scenes.Click(g.nextColor);
		Assert.Equal(g.manager.colors[1], body.color);
		// Two previous clicks go from 1 to 0 and wrap to 2.
		Scenes.Click(g.prevColor);
		Scenes.Click(g.prevColor);
		Assert.Equal(g.manager.colors[2], body.color);

		Scenes.Click(g.zoom);
		// Far is z -8 and near is z -4. Half a second in, the camera is between them; after 1.1
		// seconds it has arrived, and the second click takes it back out.
		Play(0.5f);
		Assert.InRange(g.manager.garageCam.localPosition.z, -7f, -5f);
		Play(0.6f);
		Assert.Equal(g.manager.camNearPos, g.manager.garageCam.localPosition);
		Scenes.Click(g.zoom);
		Play(1.1f);
		Assert.Equal(g.manager.camFarPos, g.manager.garageCam.localPosition);
	}

	[Fact]
	public void UnlockingTakesThePriceWhenCoinsCoverItElseSaysNotEnough() {
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, 4000);
		Scenes.Garage g = Scenes.BuildGarage();
		Time.Frame(Dt);
		// Car2 costs 3000 of the 4000 coins, leaving 1000. Car3's 6000 then exceeds that, so
		// nothing is spent or unlocked.
		Scenes.Click(g.nextVeh);
		Scenes.Click(g.unlock);
		Assert.True(g.popupPanel.activeSelf && g.popupPurchase.activeSelf);
		Assert.False(g.popupNotEnough.activeSelf);
		Assert.Equal("3000", g.price.text);
		Scenes.Click(g.purchaseYes);
		Assert.Equal(1000, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
		Assert.Equal("1000", g.coins.text);
		Assert.False(g.popupPanel.activeSelf);
		Assert.True(PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS)[1]);

		Scenes.Click(g.nextVeh);
		Scenes.Click(g.unlock);
		Assert.True(g.popupPanel.activeSelf && g.popupNotEnough.activeSelf);
		Assert.False(g.popupPurchase.activeSelf);
		Assert.False(PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS)[2]);
		Assert.Equal(1000, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
	}

	[Fact]
	public void NextStoresTheShownUnlockedCarAndColourButNotALockedOne() {
		Scenes.Garage g = Scenes.BuildGarage();
		Time.Frame(Dt);
		// The first frame saves the speed figures and the unlock list with only Car1 unlocked.
		Assert.Equal(g.manager.vehSpeeds, PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_SPEED));
		Assert.Equal(new bool[] { true, false, false, false, false }, PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS));
		Scenes.Click(g.nextColor);
		Scenes.Click(g.nextVeh);
		// Car2 is shown but locked, so the saved car is 1 and the saved colour is red, not the
		// colour chosen on Car1.
		Scenes.Click(g.garNext);
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_VEH, 0));
		Assert.Equal("1,0,0", PlayerPrefs.GetString(GameData.PREFS_CUR_SEL_COL));
		Assert.Equal(Scenes.RaceLevel, Application.loadedLevelName);

		// With Car3 unlocked, choosing it and the second colour saves car 3 and 0,0.5,1.
		PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, new bool[] { true, false, true, false, false });
		g = Scenes.BuildGarage();
		Time.Frame(Dt);
		Assert.True(g.manager.vehicles[0].activeSelf);
		Scenes.Click(g.nextVeh);
		Scenes.Click(g.nextVeh);
		Scenes.Click(g.nextColor);
		Scenes.Click(g.garNext);
		Assert.Equal(3, PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_VEH, 0));
		Assert.Equal("0,0.5,1", PlayerPrefs.GetString(GameData.PREFS_CUR_SEL_COL));
	}

	[Fact]
	public void ResetAllAsksFirstAndTempDelAllWipesPrefsButSetsCoins() {
		PlayerPrefs.SetInt(GameData.PREFS_IS_LIKED, 1);
		ResetAllButton reset = Make<ResetAllButton>("ResetAll");
		reset.PopupReset = Obj("PopupReset");
		reset.PopupReset.SetActive(false);
		reset.msgTexture = Make<UITexture>("Msg");
		reset.msg = new Texture();
		// The reset button only shows its popup and message texture; IS_LIKED is still 1 after the
		// click.
		Click(reset);
		Assert.True(reset.PopupReset.activeSelf);
		Assert.Same(reset.msg, reset.msgTexture.mainTexture);
		Assert.Equal(1, PlayerPrefs.GetInt(GameData.PREFS_IS_LIKED, 0));

		Make<TempDelAll>();
		// TempDelAll's first frame clears the prefs and leaves total coins at 10000.
		Time.Frame(Dt);
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_IS_LIKED, 0));
		Assert.Equal(10000, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
	}
}
