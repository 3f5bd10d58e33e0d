using UnityEngine;
using System.Collections;

/// <summary>
/// The rifle's scope. Entering goes AimingIn, then Aimed with the scope shown after a short zoom;
/// quitting hides the scope and goes AimingOut, then NotAiming.
/// </summary>
public class SniperView : MonoBehaviour
{
	public static AimState aimState;
	public GameObject scope;
	public float zoomTime = 0.2f;

	void Awake()
	{
		aimState = AimState.NotAiming;
		scope.SetActive(false);
	}

	public void EnterAiming()
	{
		StartCoroutine(AimingIn());
	}

	public void QuitAiming()
	{
		StartCoroutine(AimingOut());
	}

	IEnumerator AimingIn()
	{
		aimState = AimState.AimingIn;
		yield return new WaitForSeconds(zoomTime);
		scope.SetActive(true);
		aimState = AimState.Aimed;
	}

	IEnumerator AimingOut()
	{
		aimState = AimState.AimingOut;
		scope.SetActive(false);
		yield return new WaitForSeconds(zoomTime);
		aimState = AimState.NotAiming;
	}
}
