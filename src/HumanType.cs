/// <summary>
/// Kinds of human in a level: enemy, civilian or animal.
/// </summary>
public enum HumanType
{
	Enemy,
	Civilian,
	Animal,
}
