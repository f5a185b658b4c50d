/*
 * Loading screen: each time it is enabled it slides the dot row up 200 units into place and fades
 * the panel in over one second. An iTween also drives progress from 0 to 1 through SetProgress,
 * and Update reveals dots in proportion to that progress.
 */
using UnityEngine;

public class LoadingPanel : MonoBehaviour
{
	public Transform DotsContainer;
	public UISprite[] _dots;

	private float _progress = 0f;

	private void Awake()
	{
		_dots = new UISprite[DotsContainer.childCount];

		for (int i = 0; i < DotsContainer.childCount; i++)
		{
			_dots[i] = DotsContainer.GetChild(i).GetComponent<UISprite>();
			_dots[i].alpha = 0f;
		}
	}

	private void OnEnable()
	{
		TweenPosition tweenPosition = TweenPosition.Begin(
			DotsContainer.gameObject,
			1f,
			DotsContainer.localPosition);
		tweenPosition.method = UITweener.Method.EaseOut;
		tweenPosition.from = DotsContainer.localPosition - new Vector3(0f, 200f, 0f);
		TweenAlpha tweenAlpha = TweenAlpha.Begin(
			gameObject,
			1f,
			1f);
		iTween.ValueTo(gameObject, 
			iTween.Hash("from", 0, "to", 1, "time", 1f, "onupdate", "SetProgress", "onupdatetarget", gameObject));
	}

	private void Update()
	{
		// Rounding up shows the first dot as soon as progress passes zero: with 10 dots, 0.05
		// shows 1 and 0.5 shows 5.
		int dotsCount = Mathf.CeilToInt(_dots.Length * _progress);

		for (int i = 0; i < dotsCount; i++)
		{
			if(_dots[i].alpha == 0f) _dots[i].alpha = 1f;
		}
	}

	public void SetProgress(float progress)
	{
		_progress = progress;
	}
}
