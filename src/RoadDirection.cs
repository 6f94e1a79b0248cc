/// <summary>
/// Travel direction of a road; RoadManager casts integers to it, so member order matters.
/// </summary>
public enum RoadDirection {
	Forward,
	Backward,
	TwoWay
}
