/// <summary>
/// Parts of the prototype's training, by TrainingTrigger.Value; the parts before Complete wait
/// for the matching input, except TakeBirds.
/// </summary>
public enum TrainingState {
	GoLeft,
	GoRight,
	Jump,
	Roll,
	TakeBirds,
	Complete,
}
