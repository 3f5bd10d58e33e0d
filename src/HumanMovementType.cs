/// <summary>
/// Movable is 0, so it is the value of any unassigned field.
/// </summary>
public enum HumanMovementType
{
	// Hareket Eden
	Movable,

	// Dik Hedef
	Standup,

}
