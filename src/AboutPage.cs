/*
 * Shows the localized about text with up and down arrows that scroll it by tweening a progress bar
 * value, plus a feedback button that opens a mail draft. Each time the page is enabled, the scroll
 * position is reset and the arrow states are recomputed from the label's drawn height.
 */
using UnityEngine;

public class AboutPage : MainPageBase
{
	public string DataFile;

	public UIButton UpArrowButon;
	public UIButton DownArrowButon;
	public GameObject FeedbackButon;
	public UIProgressBar ProgressBar;
	public UILabel TextLabel;

	private bool _isScrollable;

	public override void Init()
	{
	}

	void Awake()
	{
		TextLabel.text = LangStringsManager.GetString(LangStringNames.about_text);
		UIEventListener.Get(FeedbackButon).onPress += OnFeedbackPress;
	}

	void OnFeedbackPress(GameObject go, bool state)
	{
		if (!state)
		{
			// Acts only on release (state false); the subject is URL-escaped so spaces and symbols
			// survive the mailto link.
			Application.OpenURL("mailto:" + Data.Feedback.RecipientEmail + "?subject=" + WWW.EscapeURL(Data.Feedback.Subject));
		}
	}

	protected override void OnEnable() {
		base.OnEnable();
		ProgressBar.value = 0f;
		// An absolute drawn y extent above 570 marks the text as scrollable; otherwise both arrows
		// stay disabled.
		_isScrollable = Mathf.Abs(TextLabel.drawingDimensions.y) > 570f;
		OnProgressValueChange();
	}

	public void OnProgressValueChange ()
	{
		if (_isScrollable)
		{
			// For example, a value of 0.995 enables Up and disables Down.
			UpArrowButon.isEnabled = ProgressBar.value > 0.01f;
			DownArrowButon.isEnabled = ProgressBar.value < 0.99f;
		}
		else
		{
			UpArrowButon.isEnabled = DownArrowButon.isEnabled = false;
		}
	}

	public void Down()
	{
		// Tweens 0.2 further over half a second, clamped at 1 (0.9 goes to 1.0), calling
		// OnValueChange each frame.
		iTween.ValueTo(gameObject, iTween.Hash("from", ProgressBar.value,
		                                      "to",  Mathf.Min(ProgressBar.value + 0.2f, 1f),
		                                      "time", 0.5f,
		                                      "easetype", iTween.EaseType.easeInOutSine,
		                                      "onupdate", "OnValueChange",
		                                      "onupdatetarget", gameObject));
	}

	public void Up()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", ProgressBar.value,
		                                      "to",  Mathf.Max(ProgressBar.value - 0.2f, 0f),
		                                      "time", 0.5f,
		                                      "easetype", iTween.EaseType.easeInOutSine,
		                                      "onupdate", "OnValueChange",
		                                      "onupdatetarget", gameObject));
	}

	/// <summary>
	/// The tween's update target, which writes each intermediate value to the bar.
	/// </summary>
	void OnValueChange(float value)
	{
		ProgressBar.value = value;
	}
}
