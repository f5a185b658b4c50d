/*
 * Shows achievement unlocks one at a time: each Messenger unlock event appends a localized
 * description to a queue, and a coroutine shows the queue head for ShowTime seconds, removes it,
 * then restarts itself for the next message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementPanel : MonoBehaviour
{
	public UILabel Description;
	public Animator SpriteAnimator;
	public float ShowTime = 2.5f;

	private bool _coroutineRunning = false;

	private readonly List<string> _messages = new List<string>();

	private void Awake()
	{
		Messenger.AddListener<MissionData>(AchievementEvent.Unlocked, OnAchievementUnlocked);
	}

	private void OnAchievementUnlocked(MissionData data)
	{
		_messages.Add(Application.systemLanguage == SystemLanguage.Russian ? data.DescriptionRU : data.DescriptionEN);
		// While a message is showing, this only queues; the running coroutine reaches the new
		// entry once earlier ones are removed.
		if (!_coroutineRunning)
		{
			StartCoroutine(ShowAchievement(_messages[0]));
		}
	}

	private IEnumerator ShowAchievement(string message)
	{
		_coroutineRunning = true;
		Description.text = message;
		SpriteAnimator.SetTrigger("Show");
		yield return new WaitForSeconds(ShowTime);
		_messages.RemoveAt(0);
		_coroutineRunning = false;
		if (_messages.Count > 0)
		{
			StartCoroutine(ShowAchievement(_messages[0]));
		}
	}

	private void Update()
	{

	}
}
