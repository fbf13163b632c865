/*
 * Checks the like and rate rewards, coin buying and the Play Games buttons by clicking them and
 * reading PlayerPrefs, Application.openedURL and console output. BuildRewards wires both reward
 * flows to one shared popup panel and one coin label. Log captures what a click writes to the
 * console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest {

	LikeUsButton likeUs;
	LikeYesButton likeYes;
	RateMeButton rateMe;
	RateYesButton rateYes;
	GameObject popup;

	// The like and rate buttons with their popups, as the menu holds them.
	void BuildRewards() {
		popup = Obj("PanelPopup");
		UILabel coins = Make<UILabel>("Coins");
		likeUs = Make<LikeUsButton>("LikeUs");
		likeUs.PanelPopup = popup;
		likeUs.PanelLike = Obj("PanelLike");
		likeYes = Make<LikeYesButton>("LikeYes", likeUs.PanelLike);
		likeYes.PanelPopup = popup;
		likeYes.PanelLikeme = likeUs.PanelLike;
		likeYes.labelTotCoins = coins;
		likeYes.likeButton = likeUs.gameObject;
		rateMe = Make<RateMeButton>("RateMe");
		rateMe.PanelPopup = popup;
		rateMe.PanelRate = Obj("PanelRate");
		rateYes = Make<RateYesButton>("RateYes", rateMe.PanelRate);
		rateYes.PanelPopup = popup;
		rateYes.PanelRateme = rateMe.PanelRate;
		rateYes.labelTotCoins = coins;
		rateYes.rateusButton = rateMe.gameObject;
		// After this frame, a button whose reward is already claimed is expected to be hidden.
		Time.Frame(Dt);
	}

	[Fact]
	public void LikingAndRatingGiveCoinsOnceAndOpenThePlatformsPage() {
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, 100);
		PlayerPrefs.SetInt(GameData.PREFS_CUR_PLATFORM, GameData.PLATFORM_IOS);
		BuildRewards();
		Click(likeUs);
		Assert.True(popup.activeSelf && likeUs.PanelLike.activeSelf);
		Click(likeYes);
		// The second click must not pay again: the coins rise once, between one and 2.1 seconds
		// after the first.
		Click(likeYes);
		Play(1f);
		Assert.Equal(100, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
		Play(1.1f);
		Assert.Equal(100 + GameData.REWARD_FOR_LIKING, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
		Assert.Equal((100 + GameData.REWARD_FOR_LIKING).ToString(), likeYes.labelTotCoins.text);
		Assert.Equal(GameData.fbPageURL, Application.openedURL);
		Assert.False(likeUs.gameObject.activeSelf || popup.activeSelf || likeUs.PanelLike.activeSelf);

		Click(rateMe);
		Click(rateYes);
		Play(2.1f);
		Assert.Equal(100 + GameData.REWARD_FOR_LIKING + GameData.REWARD_FOR_RATING, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
		// The iOS platform was stored, so the iOS rating page opens.
		Assert.Equal(GameData.iOSRatingURL, Application.openedURL);
		Assert.False(rateMe.gameObject.activeSelf || popup.activeSelf);
	}

	[Fact]
	public void NoRewardWhenOfflineOrAlreadyClaimed() {
		// While offline, neither reward is paid, flagged as claimed, or opened.
		Application.internetReachability = NetworkReachability.NotReachable;
		BuildRewards();
		Click(likeYes);
		Click(rateYes);
		Play(2.1f);
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_IS_LIKED, 0) + PlayerPrefs.GetInt(GameData.PREFS_IS_RATED, 0));
		Assert.Null(Application.openedURL);

		// The menu is loaded again and the buttons are rebuilt with both rewards already marked
		// claimed.
		Application.LoadLevel("Menu");
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlayerPrefs.SetInt(GameData.PREFS_IS_LIKED, 1);
		PlayerPrefs.SetInt(GameData.PREFS_IS_RATED, 1);
		BuildRewards();
		Assert.False(likeUs.gameObject.activeSelf || rateMe.gameObject.activeSelf);
		Click(likeYes);
		Click(rateYes);
		Play(2.1f);
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
		Assert.Null(Application.openedURL);
	}

	static string Log(Action action) {
		// Console output goes into a StringWriter and is restored in finally, so a failing action
		// still leaves the console as it was.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}

	[Fact]
	public void BuyingCoinsAsksBillingWhichAnswersUnpaid() {
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, 50);
		BuyCoins buy = Make<BuyCoins>();
		buy.sku = "coins_5000";
		// Billing answers after the click without paying, so the 50 coins stay.
		string log = Log(() => { Click(buy); Play(1f); });
		Assert.Contains("coins_5000 did not go through", log);
		Assert.Equal(50, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
	}

	[Fact]
	public void PlayGamesSignsInOnStartOrRestoreAndShowsWhatIsKept() {
		Make<InitGooglePlay>();
		// Signing in happens on the first frame, not when InitGooglePlay is made.
		Assert.False(GoogleGPGS.Instance().IsUserLoggedIn());
		Time.Frame(Dt);
		Assert.True(GoogleGPGS.Instance().IsUserLoggedIn());
		// After the instance is cleared, the restore button signs in again.
		GoogleGPGS.instance = null;
		Click(Make<RestorePurchasesButton>());
		Assert.True(GoogleGPGS.Instance().IsUserLoggedIn());

		GoogleGPGS.Instance().UnlockAchievement(GameData.ACH1_ID);
		GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TIME_RACES_WON_ID, 3);
		// Each show button writes what it holds to the console; the leaderboard line is the id
		// followed by ": 3".
		Assert.Contains(GameData.ACH1_ID, Log(() => Click(Make<ShowAchievementsButton>())));
		Assert.Contains(GameData.LEADERBOARD_TIME_RACES_WON_ID + ": 3", Log(() => Click(Make<ShowLeaderboardButton>())));
	}
}
