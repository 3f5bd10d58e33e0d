/// <summary>
/// Implicit values: TimeTrail is 0, Wave is 1; reordering changes them.
/// </summary>
public enum LevelType
{
	TimeTrail, // Zamana karşı
	Wave, // Hedefleri tamamla
}
