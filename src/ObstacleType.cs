// see also PObstacleType
public enum ObstacleType 
{
	/// <summary>
	/// Members without a trailing number continue the sequence, so XLargeDinosaur is 2.
	/// </summary>
	Stone,    // 0
	River,    // 1
	XLargeDinosaur,
	LargeDinosaur, 
	MediumDinosaur,
	SmallDinosaur,
	LayingTree,    // 6
	Hole,          // 7
	Wall //8
}
