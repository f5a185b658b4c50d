/*
 * Serves as a static facade over PlayerPrefs for one player per device: hero choice, crystal
 * balance, score multiplier, sound toggles, account IDs, friend lists, amulet levels and best
 * scores. Best scores are kept for the day, week, month and all time. CheckScores compares today's
 * date parts with the last stored ones and zeroes any period that has rolled over. Both the period
 * getters and CommitScore run it first, so stale bests are never read or compared. Some setters
 * call PlayerPrefs.Save and some only set the value, which then waits for a later Save.
 */
using System;
using UnityEngine;

public class CurrentUser
{
    public static HeroType HeroType {
	get {
	    // With nothing stored, this gives the enum member whose value is 0.
	    return (HeroType)PlayerPrefs.GetInt ("cu_hero", 0);
	}
	set {
	    PlayerPrefs.SetInt ("cu_hero", (int)value);
	    PlayerPrefs.Save ();
	}
    }

    public static string[] CollectedArtefacts {
	get {
	    // With nothing stored, this returns an empty array. ArtefactsManager replaces the whole
	    // array on every pickup.
	    return PlayerPrefsX.GetStringArray ("cu_colleceted_artefacts_next");
	}
	set {
	    PlayerPrefsX.SetStringArray ("cu_colleceted_artefacts_next", value);
	}
    }

    public static int CrystalsCollected {
	get {
	    return PlayerPrefs.GetInt ("cu_crystals_collected", 0);
	}
	set {
	    // This does not call Save; the value reaches disk on a later PlayerPrefs.Save.
	    PlayerPrefs.SetInt ("cu_crystals_collected", value);
	}
    }

    public static void IncrementMultiplier (float value)
    {
	// This is a read-add-write through the Multiplier property, which saves immediately.
	Multiplier += value;
    }

    public static float Multiplier {
	get {
	    // With nothing stored, the multiplier is 1, so scores start unscaled.
	    return PlayerPrefs.GetFloat ("cu_multiplier", 1);
	}
	set {
	    PlayerPrefs.SetFloat ("cu_multiplier", value);
	    PlayerPrefs.Save ();
	}
    }

    public static bool IsMusic {
	get {
	    // Stored as 1 or 0; a missing key counts as on. The same holds for IsSound and IsTraining.
	    return PlayerPrefs.GetInt ("cu_music", 1) == 1;
	}
	set {
	    PlayerPrefs.SetInt ("cu_music", value ? 1 : 0);

	    PlayerPrefs.Save ();
	}
    }

    public static bool IsSound {
	get {
	    return PlayerPrefs.GetInt ("cu_sound", 1) == 1;
	}
	set {
	    PlayerPrefs.SetInt ("cu_sound", value ? 1 : 0);

	    PlayerPrefs.Save ();
	}
    }

    public static bool IsTraining {
	get {
	    return PlayerPrefs.GetInt ("cu_training", 1) == 1;
	}
	set {
	    PlayerPrefs.SetInt ("cu_training", value ? 1 : 0);

	    PlayerPrefs.Save ();
	}
    }

    /// <summary>
    /// Writes the new balance straight to the key behind CrystalsCollected and saves it.
    /// </summary>
    public static void AddCrystals (int count)
    {
	int currCrystalsCount = CrystalsCollected;

	currCrystalsCount += count;
		
	PlayerPrefs.SetInt ("cu_crystals_collected", currCrystalsCount);

	PlayerPrefs.Save ();
    }

    /// <summary>
    /// Deducts only when the balance covers the cost. For example, balance 300 and cost 250 leaves
    /// 50, adds 250 to CrystalsSpent, broadcasts SpentCrystals and returns true. A cost of 400
    /// changes nothing and returns false.
    /// </summary>
    public static bool GetCrystalsForPurchase (int count)
    {
	int currCrystalsCount = CrystalsCollected;

	if (count <= currCrystalsCount) {
	    currCrystalsCount -= count;
			
	    PlayerPrefs.SetInt ("cu_crystals_collected", currCrystalsCount);

	    Debug.Log (count + " crystals added.");
			
	    PlayerPrefs.Save ();


	    CrystalsSpent += count;
	    Messenger.Broadcast (PlayerActions.SpentCrystals);
			
	    return true;
	} else {
	    Debug.LogWarning ("Не хватает средств");
	    return false;
	}
    }

    public static int CrystalsSpent {
	get {
	    return PlayerPrefs.GetInt ("cu_crystals_spent", 0);
	}
	set {
	    PlayerPrefs.SetInt ("cu_crystals_spent", value);
	}
    }

    /// <summary>
    /// With nothing stored, this returns 0.
    /// </summary>
    public static int UserID {
	get {
	    return PlayerPrefs.GetInt ("cu_user_id", 0);
	}
	set {
	    PlayerPrefs.SetInt ("cu_user_id", value);
	    PlayerPrefs.Save ();
	}
    }

    /// <summary>
    /// With nothing stored, each account ID is string.Empty; AppSettings.CanSync tests the Play
    /// Games and Game Center IDs against that.
    /// </summary>
    public static string GPlusID {
	get {
	    return PlayerPrefs.GetString ("cu_gplus_id", string.Empty);
	}
	set {
	    PlayerPrefs.SetString ("cu_gplus_id", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string FacebookID {
	get {
	    return PlayerPrefs.GetString ("cu_facebook_id", string.Empty);
	}
	set {
	    PlayerPrefs.SetString ("cu_facebook_id", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string VkontakteID {
	get {
	    return PlayerPrefs.GetString ("cu_vkontakte_id", string.Empty);
	}
	set {
	    PlayerPrefs.SetString ("cu_vkontakte_id", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string UserName {
	get {
	    return PlayerPrefs.GetString ("cu_user_name", string.Empty);
	}
	set {
	    PlayerPrefs.SetString ("cu_user_name", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string GameCenterID {
	get {
	    return PlayerPrefs.GetString ("cu_gc_id", string.Empty);
	}
	set {
	    PlayerPrefs.SetString ("cu_gc_id", value);
	    PlayerPrefs.Save ();
	}
    }


    public static string PlayGamesID {
	get {
	    return PlayerPrefs.GetString ("cu_gp_id", string.Empty);
	}
	set {
	    PlayerPrefs.SetString ("cu_gp_id", value);
	    PlayerPrefs.Save ();
	}
    }

    /// <summary>
    /// Each friend list is stored and replaced as a whole array under its own key.
    /// </summary>
    public static string[] GooglePlusFriends {
	get {
	    return PlayerPrefsX.GetStringArray ("cu_friends_gp");
	}
	set {
	    PlayerPrefsX.SetStringArray ("cu_friends_gp", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string[] GooglePlayGamesFriends {
	get {
	    return PlayerPrefsX.GetStringArray ("cu_friends_pg");
	}
	set {
	    PlayerPrefsX.SetStringArray ("cu_friends_pg", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string[] GameCenterFriends {
	get {
	    return PlayerPrefsX.GetStringArray ("cu_friends_gc");
	}
	set {
	    PlayerPrefsX.SetStringArray ("cu_friends_gc", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string[] FacebookFriends {
	get {
	    return PlayerPrefsX.GetStringArray ("cu_friends_fb"); 
	}
	set {
	    PlayerPrefsX.SetStringArray ("cu_friends_fb", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string[] VkFriends {
	get {
	    return PlayerPrefsX.GetStringArray ("cu_friends_vk");
	}
	set {
	    PlayerPrefsX.SetStringArray ("cu_friends_vk", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string[] OkFriends {
	get {
	    return PlayerPrefsX.GetStringArray ("cu_friends_ok");
	}
	set {
	    PlayerPrefsX.SetStringArray ("cu_friends_ok", value);
	    PlayerPrefs.Save ();
	}
    }

    public static int MagnetLevel {
	get {
	    return PlayerPrefs.GetInt ("cu_magnet_level", 0);
	}
	set {
	    // Only the upper bound is checked. For example, with cap 5, setting 6 leaves the stored
	    // level unchanged.
	    if (value > AppSettings.MaxAmuletLevel)
		return;

	    PlayerPrefs.SetInt ("cu_magnet_level", value);
	    PlayerPrefs.Save ();
	}
    }

    public static int X2Level {
	get {
	    return PlayerPrefs.GetInt ("cu_x2_level", 0);
	}
	set {
	    if (value > AppSettings.MaxAmuletLevel)
		return;

	    PlayerPrefs.SetInt ("cu_x2_level", value);
	    PlayerPrefs.Save ();

	}
    }

    public static int InvincibilityLevel {
	get {
	    return PlayerPrefs.GetInt ("cu_invincibility_level", 0);
	}
	set {
	    if (value > AppSettings.MaxAmuletLevel)
		return;

	    PlayerPrefs.SetInt ("cu_invincibility_level", value);
	    PlayerPrefs.Save ();
	}
    }

    public static int ScoreDay {
	get {
	    // Reading may itself zero this value if the day has changed since the last check.
	    CheckScores ();
	    return PlayerPrefs.GetInt ("score_day", 0);
	}
	set {
	    PlayerPrefs.SetInt ("score_day", value);
	    PlayerPrefs.Save ();
	}
    }

    public static int ScoreWeek {
	get {
	    CheckScores ();
	    return PlayerPrefs.GetInt ("score_week", 0);
	}
	set {
	    PlayerPrefs.SetInt ("score_week", value);
	    PlayerPrefs.Save ();
	}
    }

    public static int ScoreMonth {
	get {
	    CheckScores ();
	    return PlayerPrefs.GetInt ("score_month", 0);
	}
	set {
	    PlayerPrefs.SetInt ("score_month", value);
	    PlayerPrefs.Save ();
	}
    }

    public static int ScoreBest {
	get {
	    return PlayerPrefs.GetInt ("score_best", 0);
	}
	set {
	    PlayerPrefs.SetInt ("score_best", value);
	    PlayerPrefs.Save ();
	}
    }

    /// <summary>
    /// CheckScores runs first so a new period starts at 0. For example, if yesterday's day best was
    /// 800 and today's run scores 500, the day best becomes 500 while the all-time best stays 800.
    /// </summary>
    public static void CommitScore (int score)
    {
	CheckScores ();

	CommitBestScore (score);
	CommitMonthScore (score);
	CommitWeekScore (score);
	CommitDayScore (score);

    }

    /// <summary>
    /// The resets cascade from the largest period down. A new year or month clears the month, week
    /// and day; a new week clears the week and day; a new day clears only the day. Its assignments
    /// go through setters that do not call CheckScores again, so there is no recursion.
    /// </summary>
    static void CheckScores ()
    {
	int year = DateTime.Now.Year;
	int month = DateTime.Now.Month;
	int week = GetWeekNumber (DateTime.Now);
	int day = DateTime.Now.DayOfYear;

	// The stored markers default to -1, so the very first call treats every period as new.
	if (year != LastGameYear) {
	    LastGameYear = year;
	    ScoreMonth = 0;
	    ScoreWeek = 0;
	    ScoreDay = 0;
	}

	if (month != LastGameMonth) {
	    LastGameMonth = month;
	    ScoreMonth = 0;
	    ScoreWeek = 0;
	    ScoreDay = 0;
	}

	if (week != LastGameWeek) {
	    LastGameWeek = week;
	    ScoreWeek = 0;
	    ScoreDay = 0;
	}

	if (day != LastDayOfYearNum) {
	    LastDayOfYearNum = day;
	    ScoreDay = 0;
	}
    }

    static void CommitDayScore (int score)
    {
	// Reading ScoreDay runs CheckScores again, which finds nothing left to reset.
	if (ScoreDay < score) {
	    ScoreDay = score;
	}
    }

    static void CommitWeekScore (int score)
    {
	if (ScoreWeek < score) {
	    ScoreWeek = score;
	}
    }

    static void CommitMonthScore (int score)
    {
	if (ScoreMonth < score) {
	    ScoreMonth = score;
	}
    }

    static void CommitBestScore (int score)
    {
	if (score > ScoreBest) {
	    ScoreBest = score;
	}
    }

    /// <summary>
    /// These date markers are set without Save; the score setters called beside them do save.
    /// </summary>
    static int LastDayOfYearNum {
	get {
	    return PlayerPrefs.GetInt ("last_day_of_year_num", -1);
	}
	set {
	    PlayerPrefs.SetInt ("last_day_of_year_num", value);
	}
    }

    static int LastGameMonth {
	get {
	    return PlayerPrefs.GetInt ("last_month_num", -1);
	}
	set {
	    PlayerPrefs.SetInt ("last_month_num", value);
	}
    }

    static int LastGameWeek {
	get {
	    return PlayerPrefs.GetInt ("last_week_num", -1);
	}
	set {
	    PlayerPrefs.SetInt ("last_week_num", value);
	}
    }

    static int LastGameYear {
	get {
	    return PlayerPrefs.GetInt ("last_game_year", -1);
	}
	set {
	    PlayerPrefs.SetInt ("last_game_year", value);
	}
    }

    static int GetWeekNumber (DateTime dtPassed)
    {
	System.Globalization.CultureInfo ciCurr = System.Globalization.CultureInfo.CurrentCulture;
	// Weeks start on Monday, and week 1 is the first week with at least four days in the new year.
	// The calendar comes from the device's current culture.
	return ciCurr.Calendar.GetWeekOfYear (dtPassed, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
    }
}
