/// <summary>
/// States of a weapon: ready to fire, firing or reloading.
/// </summary>
public enum WeaponState
{
	//0
	Ready,
	//1
	Firing,
	//2
	Reloading,
}
