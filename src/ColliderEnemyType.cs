/// <summary>
/// Names the collider parts of an enemy: head, body and feet.
/// </summary>
public enum ColliderEnemyType
{
	collider_head = 0,
	collider_body = 1,
	collider_feet = 2,
}
