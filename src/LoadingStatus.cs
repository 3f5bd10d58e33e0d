/// <summary>
/// NGUI yüklendimi bilgisi, sahne hazırlamaya başlıyor, sahne yüklendi, oyun başladı
/// </summary>
public enum LoadingStatus
{
	/// <summary>
	/// NGUI yükleniyor
	/// </summary>
	PreLoading,
	/// <summary>
	/// Sahne hazırlanıyor
	/// </summary>
	Loading,
	/// <summary>
	/// Sahne hazırlandı
	/// </summary>
	Loaded,
	/// <summary>
	/// Oyun başladı
	/// </summary>
	Started,
}
