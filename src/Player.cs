/// <summary>
/// A profile: its name, and the id the web service knows it by.
/// </summary>
public class Player
{
	public string name;
	public string uniqeId;

	public Player(string name, string uniqeId)
	{
		this.name = name;
		this.uniqeId = uniqeId;
	}
}
