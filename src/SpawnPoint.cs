using UnityEngine;

/// <summary>
/// A place where a human appears, with how far it is, how it moves and how it is drawn.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
	public HumanDistanceType distanceType;
	public HumanMovementType enemyType;
	public string sortingLayer;
	public float scaleEnemy = 1f;
	public bool havaEnemySpawned;

	public Vector3 position
	{
		get { return transform.position; }
	}
}
