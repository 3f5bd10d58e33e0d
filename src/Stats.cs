/// <summary>
/// One level's numbers, cleared by resetStats when a level starts. A hit scores head 200, body 100
/// and feet 50 times the distance's number; a civilian or an animal takes 100 off.
/// </summary>
public static class Stats
{
	private static int score;
	private static int numShoted;
	private static int numValidShoted;
	private static int numEnemyDied;
	private static int numEnemyLived;
	private static int numCivilShoted;

	public static void resetStats()
	{
		score = 0;
		numShoted = 0;
		numValidShoted = 0;
		numEnemyDied = 0;
		numEnemyLived = 0;
		numCivilShoted = 0;
	}

	public static void AddShoted()
	{
		numShoted++;
	}

	public static void AddValidShoted()
	{
		numValidShoted++;
	}

	public static void AddScore(ColliderEnemyType colliderType, HumanDistanceType distanceType)
	{
		int points;
		switch (colliderType)
		{
			case ColliderEnemyType.collider_head:
				points = 200;
				break;
			case ColliderEnemyType.collider_body:
				points = 100;
				break;
			default:
				points = 50;
				break;
		}
		score += points * (int)distanceType;
	}

	public static void RemoveScore()
	{
		score -= 100;
	}

	public static void AddEnemyDied()
	{
		numEnemyDied++;
	}

	public static void AddEnemyLived()
	{
		numEnemyLived++;
	}

	public static void AddCivilShoted()
	{
		numCivilShoted++;
	}

	public static int getScore()
	{
		return score;
	}

	public static int getNumEnemyShoted()
	{
		return numEnemyDied;
	}

	public static int getNumEnemyLived()
	{
		return numEnemyLived;
	}

	public static int getNumCivilianShoted()
	{
		return numCivilShoted;
	}

	/// <summary>
	/// Valid shots over shots, 0 to 1; 0 with no shot.
	/// </summary>
	public static float getAccuracy()
	{
		if (numShoted == 0)
		{
			return 0;
		}
		return (float)numValidShoted / numShoted;
	}

	/// <summary>
	/// Killed over killed plus escaped, 0 to 100; 0 with neither.
	/// </summary>
	public static float GetEnemyKilledPercentage()
	{
		int allEnemies = numEnemyDied + numEnemyLived;
		if (allEnemies == 0)
		{
			return 0;
		}
		return numEnemyDied * 100f / allEnemies;
	}
}
