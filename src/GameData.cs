/// <summary>
/// Keys, ids and figures shared by the scripts. The addresses and Play Games ids are placeholders.
/// </summary>
public class GameData {

	// PlayerPrefs keys
	public const string PREFS_TOTAL_COINS					= "TotalCoins";
	public const string PREFS_SELECTED_AVATAR				= "SelectedAvatar";
	public const string PREFS_IS_AVATAR_SELECTED			= "IsAvatarSelected";
	public const string PREFS_MUSIC_STATE					= "MusicState";
	public const string PREFS_SOUND_STATE					= "SoundState";
	public const string PREFS_PLAYER_CONTROL				= "PlayerControl";
	public const string PREFS_IS_LIKED						= "IsLiked";
	public const string PREFS_IS_RATED						= "IsRated";
	public const string PREFS_CUR_PLATFORM					= "CurPlatform";
	public const string PREFS_RACE_TYPE						= "RaceType";
	public const string PREFS_PLAY_CNT						= "PlayCnt";
	/// <summary>
	/// Holds the chosen car's 1-based id: the garage test reads 1 for the first car and 3 for the
	/// third.
	/// </summary>
	public const string PREFS_CUR_SEL_VEH					= "CurSelVeh";
	/// <summary>
	/// Holds the colour as comma-separated r, g and b text, such as 0,0.5,1.
	/// </summary>
	public const string PREFS_CUR_SEL_COL					= "CurSelCol";
	/// <summary>
	/// A float array with one entry per car, kept through PlayerPrefsX; the garage's first frame
	/// writes its speed figures here.
	/// </summary>
	public const string PREFS_VEH_SPEED						= "VehSpeed";
	public const string PREFS_VEH_HANDLING					= "VehHandling";
	public const string PREFS_VEH_BRAKE						= "VehBrake";
	/// <summary>
	/// A bool array with one entry per car. On a fresh start only the first car is unlocked, and a
	/// purchase sets that car's entry.
	/// </summary>
	public const string PREFS_VEH_UNLOCKEDSTATUS			= "VehUnlockedStatus";
	public const string PREFS_HIGHEST_DISTANCE_ENDLESS		= "HighestDistanceEndless";
	public const string PREFS_HIGHEST_CLOSECALLS_ENDLESS	= "HighestCloseCallsEndless";
	public const string PREFS_HIGHEST_DISTANCE_TIME			= "HighestDistanceTime";
	public const string PREFS_HIGHEST_CLOSECALLS_TIME		= "HighestCloseCallsTime";
	public const string PREFS_NO_OF_TIME_RACES_WON			= "NoOfTimeRacesWon";
	public const string PREFS_IS_ACH1_DONE					= "IsAch1Done";

	// avatars: textures are indexed by ID-1
	public const int TWIN_JAY_ID		= 1;
	/// <summary>
	/// Kay's texture therefore sits at index 1.
	/// </summary>
	public const int TWIN_KAY_ID		= 2;

	// controls
	public const int TILT_ID			= 1;
	public const int TOUCH_ID			= 2;

	// platforms
	public const int PLATFORM_ANDROID	= 1;
	public const int PLATFORM_IOS		= 2;
	public const int PLATFORM_WP8		= 3;

	// race types
	public const int RACE_TYPE_ENDLESS	= 1;
	/// <summary>
	/// Race type ids start at 1; Scenes keeps the button for type t at raceTypes[t - 1].
	/// </summary>
	public const int RACE_TYPE_TIME		= 2;

	// how a race ends
	public const int FAILCODE_ACCIDENT	= 1;
	public const int FAILCODE_BRO_WON	= 2;
	public const int FAILCODE_I_WON		= 3;

	public const float TIME_RACE_SECS	= 60.0f;

	// coins
	public const int OVERTAKE_BONUS_1	= 10;
	public const int OVERTAKE_BONUS_2	= 25;
	public const int OVERTAKE_BONUS_3	= 50;
	public const int REWARD_FOR_LIKING	= 500;
	public const int REWARD_FOR_RATING	= 500;

	// placeholder addresses
	public const string fbPageURL			= "https://example.com/like";
	public const string androidRatingURL	= "https://example.com/rate/android";
	public const string iOSRatingURL		= "https://example.com/rate/ios";
	public const string wp8RatingURL		= "https://example.com/rate/wp8";

	// placeholder Play Games ids
	public const string LEADERBOARD_TIME_RACES_WON_ID			= "leaderboard_time_races_won";
	public const string LEADERBOARD_TOP_DISTANCES_ENDLESS_ID	= "leaderboard_top_distances_endless";
	public const string LEADERBOARD_TOP_CLOSECALLS_ENDLESS_ID	= "leaderboard_top_closecalls_endless";
	public const string LEADERBOARD_TOP_DISTANCES_TIME_ID		= "leaderboard_top_distances_time";
	public const string LEADERBOARD_TOP_CLOSECALLS_TIME_ID		= "leaderboard_top_closecalls_time";
	public const string ACH1_ID									= "achievement_first_race";
}
