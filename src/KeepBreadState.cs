/// <summary>
/// Ready is 0, so a fresh field starts as Ready.
/// </summary>
public enum KeepBreadState
{
	Ready,
	Keeping,
	Charging, // Töhökte birikiyor
}
