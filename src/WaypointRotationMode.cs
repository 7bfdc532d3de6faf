/// <summary>
/// Three waypoint rotation choices: None, Snap and Slerp, numbered zero to two.
/// </summary>
public enum WaypointRotationMode { None, Snap, Slerp}
