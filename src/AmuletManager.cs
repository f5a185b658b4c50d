using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the effects of the amulets picked up in a run. An effect lasts BaseTime seconds plus
/// LevelTime for each shop level of its amulet; its time runs only while the player runs.
/// </summary>
public class AmuletManager : Singleton<AmuletManager>
{
	private const float BaseTime = 10f;
	// The shop sells +2 seconds a level.
	private const float LevelTime = 2f;
	private const int LevelCost = 500;

	public static bool IsMagnet { get; private set; }
	public static bool IsInvincibility { get; private set; }
	public static bool IsScore2X { get; private set; }

	private static bool _isKeeper;

	/// <summary>
	/// The keeper absorbs one hit: whoever uses it sets this to false, which ends its effect.
	/// </summary>
	public static bool IsKeeper
	{
		get { return _isKeeper; }
		set
		{
			if (_isKeeper && !value)
			{
				Singleton<AmuletManager>.Instance.EndEffect(AmuletType.Keeper);
			}
			_isKeeper = value;
		}
	}

	private readonly Dictionary<AmuletType, float> _durations = new Dictionary<AmuletType, float>();
	private readonly Dictionary<AmuletType, float> _elapsed = new Dictionary<AmuletType, float>();
	private bool _isRunning;

	void Awake()
	{
		// The flags are static, so nothing is left over from an earlier scene.
		IsMagnet = IsInvincibility = IsScore2X = _isKeeper = false;

		Messenger.AddListener<AmuletType>(GameEvents.GameGotAmulet, OnGameGotAmulet);
		Messenger.AddListener<PGameController.GameState>(GameStateEvent.ChangeState, OnGameStateChange);
	}

	/// <summary>
	/// Picking up an amulet that is already working starts its time again.
	/// </summary>
	void OnGameGotAmulet(AmuletType type)
	{
		_durations[type] = BaseTime + LevelTime * GetAmuletLevel(type);
		_elapsed[type] = 0f;
		SetFlag(type, true);
	}

	/// <summary>
	/// The player drops every power-up when he dies (see PlayerController), so the effects end
	/// there, on game over and on going home.
	/// </summary>
	void OnGameStateChange(PGameController.GameState state)
	{
		_isRunning = state == PGameController.GameState.Run || state == PGameController.GameState.TrainingRun;

		switch (state)
		{
			case PGameController.GameState.Continue:
			case PGameController.GameState.GameOver:
			case PGameController.GameState.Home:
				foreach (AmuletType type in new List<AmuletType>(_elapsed.Keys))
				{
					EndEffect(type);
				}
				break;
		}
	}

	void Update()
	{
		if (!_isRunning)
		{
			return;
		}

		foreach (AmuletType type in new List<AmuletType>(_elapsed.Keys))
		{
			_elapsed[type] += Time.deltaTime;
			if (_elapsed[type] >= _durations[type])
			{
				EndEffect(type);
			}
		}
	}

	private void EndEffect(AmuletType type)
	{
		if (!_elapsed.Remove(type))
		{
			return;
		}

		_durations.Remove(type);
		SetFlag(type, false);
		Messenger.Broadcast(GameEvents.AmuletEffectExpired, type);
	}

	private static void SetFlag(AmuletType type, bool value)
	{
		switch (type)
		{
			case AmuletType.Magnet:
				IsMagnet = value;
				break;
			case AmuletType.Invincibility:
				IsInvincibility = value;
				break;
			case AmuletType.Keeper:
				_isKeeper = value;
				break;
			case AmuletType.Score2X:
				IsScore2X = value;
				break;
		}
	}

	/// <summary>
	/// The keeper is not sold in the shop and always lasts the base time.
	/// </summary>
	private static int GetAmuletLevel(AmuletType type)
	{
		switch (type)
		{
			case AmuletType.Magnet:
				return CurrentUser.MagnetLevel;
			case AmuletType.Invincibility:
				return CurrentUser.InvincibilityLevel;
			case AmuletType.Score2X:
				return CurrentUser.X2Level;
			default:
				return 0;
		}
	}

	/// <summary>
	/// The elapsed share of the effect's time, from 0 when picked up to 1 at the end; 1 when the
	/// effect is not working.
	/// </summary>
	public float GetAmuletTimeCoef(AmuletType type)
	{
		if (!_elapsed.ContainsKey(type))
		{
			return 1f;
		}

		return _elapsed[type] / _durations[type];
	}

	/// <summary>
	/// Price in crystals of a shop level: 500 for level 1, 1000 for level 2 and so on.
	/// </summary>
	public static int GetAmuletLevelCost(int level)
	{
		return LevelCost * level;
	}
}
