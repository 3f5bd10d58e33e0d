/// <summary>
/// By the member comments, only Aimed is ready to fire automatically.
/// </summary>
public enum AimState
{
	// elle silah duruyor
	NotAiming,

	// rotasyonu silaha göre ayarlıyor
	AimingIn,

	// silahı hedeflemiş; doğru bir hedef varsa otomatik ateş etmeye hazır.
	Aimed,

	// rotasyonu normal hale dönüyor
	AimingOut,

}
