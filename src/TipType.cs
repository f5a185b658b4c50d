/// <summary>
/// Six tip kinds valued 0 to 5, with MoveLeft as the default.
/// </summary>
public enum TipType
{
	MoveLeft,
	MoveRight,
	Jump,
	Crouch,
	EnterTrainingOff,
	ExitTrainingOff
}
