/// <summary>
/// Names the text entries by number: about_text is fixed at zero and each later member counts up by
/// one, so prompt_message_title is 1.
/// </summary>
public enum LangStringNames {
	about_text = 0,
	prompt_message_title,
	continue_not_enough_crystals,
	distance_colon,
	crystals_colon,
	multiplier_colon,
	do_you_want_to_continue,
	continue_for,
	for_crystals,
	mission_colon,
	crystals_1,
	crystals_2,
	crystals_5,
	score_colon,
	shop_increase_2_sec,
	shop_tip,
	facebook_success,
	error,
	collect_artifacts,
	share_title,
	share_description,
	gamecenter_no_user,
	gamecenter_failed_to_authenticate,
}
