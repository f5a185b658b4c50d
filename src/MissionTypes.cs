/*
 * Names the mission action kinds as public static strings whose values are identical to their
 * field names, giving shared keys instead of repeated literals. The class holds nothing but these
 * fields. Several keys share prefixes, so code that matches them must compare whole strings.
 */
using UnityEngine;

public class MissionTypes
{
    /// <summary>
    /// Four sign-in keys that differ only in the two letters after social_auth_.
    /// </summary>
    public static string social_auth_vk = "social_auth_vk";
    public static string social_auth_fb = "social_auth_fb";
    public static string social_auth_gc = "social_auth_gc";
    public static string social_auth_gp = "social_auth_gp";

    public static string share_result = "share_result";

    public static string return_to_game = "return_to_game";

    public static string run_distance = "run_distance";

    /// <summary>
    /// Each per_game key extends its plain counterpart; for example "jump" is a prefix of
    /// "jump_per_game", so a StartsWith check would match both.
    /// </summary>
    public static string jump_per_game = "jump_per_game";
    public static string jump = "jump";
    public static string crouch_per_game = "crouch_per_game";
    public static string crouch = "crouch";

    public static string bathe_dino = "bathe_dino";
    public static string catch_dino = "catch_dino";
    public static string bump_trispike = "bump_trispike";
    public static string run_one_line = "run_one_line";
    public static string run_no_jump = "run_no_jump";
    
    public static string run_time_per_game = "run_time_per_game";
    public static string run_time = "run_time";

    /// <summary>
    /// "collect_crystals" is a prefix of both collect_crystals_one_run and
    /// collect_crystals_with_magnet, so only exact equality tells the three apart.
    /// </summary>
    public static string collect_crystals_one_run = "collect_crystals_one_run";
    public static string collect_crystals = "collect_crystals";
    public static string collect_magnet = "collect_magnet";
    public static string collect_x2 = "collect_x2";
    public static string collect_invincible = "collect_invincible";
    public static string collect_keeper = "collect_keeper";
    public static string collect_artefact = "collect_artefact";
    public static string collect_crystals_with_magnet = "collect_crystals_with_magnet";

    public static string watch_video = "watch_video";

    public static string pass_obstacle_per_game = "pass_obstacle_per_game";
    public static string pass_obstacle = "pass_obstacle";

    public static string pass_trispike_per_game = "pass_trispike_per_game";
    public static string pass_trispike = "pass_trispike";

    public static string pass_viko_per_game = "pass_viko_per_game";
    public static string pass_viko = "pass_viko";

    public static string pass_luci_per_game = "pass_luci_per_game";
    public static string pass_luci = "pass_luci";

    public static string pass_run = "pass_run";

    /// <summary>
    /// The thresholds are part of these key strings, whereas score_no_bonus below has no number in
    /// its key.
    /// </summary>
    public static string score_5000_no_bonus = "score_5000_no_bonus";
    public static string score_25000_no_bonus = "score_25000_no_bonus";
    public static string score_50000_no_bonus = "score_50000_no_bonus";

    public static string spend_crystals = "spend_crystals";
    public static string buy_upgrade = "buy_upgrade";

    public static string missions_per_day = "missions_per_day";

    public static string score_no_bonus = "score_no_bonus";
    public static string bump_in_time = "bump_in_time";
    /// <summary>
    /// The digit is part of the key, so each count needs its own constant.
    /// </summary>
    public static string activate_2_power = "activate_2_power";
    public static string activate_3_power = "activate_3_power";
}
