/// <summary>
/// Names for game state messages. Pause's value is "RunPause", and SoundController subscribes to
/// ChangeState.
/// </summary>
class GameStateEvent
{
  public const string Resume = "Resume";
  public const string Pause = "RunPause";
  public const string Restart = "Restart";
  public const string Start = "Start";
  public const string GameOver = "GameOver";
	public const string Continue = "Continue";
	public const string Prepare = "Prepare";

	public const string ChangeState = "ChangeState";
}
