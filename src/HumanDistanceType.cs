/// <summary>
/// Four distance bands, Near through VeryFar, numbered from one upward.
/// </summary>
public enum HumanDistanceType
{
	Near = 1,
	Normal = 2,
	Far = 3,
	VeryFar = 4
}
