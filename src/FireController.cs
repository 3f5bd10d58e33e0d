/*
 * Handles rifle input: right click toggles the scope, and left click fires while aimed and the
 * weapon is ready. A shot runs two coroutines at once. One steps the weapon through firing and
 * reloading states with sounds and a camera kick. The other counts the shot, spawns a particle at
 * the scope center and resolves the hit 0.2 seconds later. Hits are passed to the EnemyController
 * two levels above the struck collider.
 */
using UnityEngine;
using System.Collections;
using System;

public class FireController : MonoBehaviour {

    public bool drawCrosshair;
    private WeaponState weaponState;
    private float wind;
    public Camera scopeCamera;
    public AudioClip[] shotClips;
    public AudioClip bulletFall;
    public CameraController mainCameraController;
    public SniperView sniperView;
    public Transform[] shotParticles;

    public Transform testPrefab;

    private Transform objectInstantiate;
	// Use this for initialization
	void Start () {
        weaponState = WeaponState.Ready;
	}

    void Update()
    {
        if (!PauseMenu.pauseEnabled)
        {
            if (Input.GetMouseButtonDown(0))
            {
                CheckConditionLevel();
            }

            if (Input.GetMouseButtonDown(1))
            {
                checkAiming();
            }
        }
    }

    public void checkAiming()
    {
        // Only the NotAiming and Aimed states react; any other aim state ignores the click.
        if (SniperView.aimState == AimState.NotAiming)
        {
            sniperView.EnterAiming();
        }
        else if (SniperView.aimState == AimState.Aimed)
        {
            sniperView.QuitAiming();
        }
    }

    void CheckConditionLevel()
    {
        if (SniperView.aimState == AimState.Aimed && weaponState == WeaponState.Ready)
        {            
            // Both coroutines start in the same frame; Firing moves weaponState out of Ready at
            // once, which blocks further shots.
            StartCoroutine(FiringManager());
            StartCoroutine(CreateRayFiring(0, 0));
        }
    }

    IEnumerator FiringManager()
    {
        yield return StartCoroutine(Firing());
        
        // Timeline: shot sound at 0 s, camera kick at 0.2 s, reload until 0.6 s, then Ready again.
        yield return StartCoroutine(Reloading());
        weaponState = WeaponState.Ready;
    }

    IEnumerator Firing()
    {
        weaponState = WeaponState.Firing;
        
        playShotSound();

        yield return new WaitForSeconds(0.2f);
        mainCameraController.Shake();
    }

    IEnumerator Reloading()
    {
        weaponState = WeaponState.Reloading;

        playBulletFallSound();
        yield return new WaitForSeconds(0.4f);

    }

    void playShotSound()
    {
        int indexSound = UnityEngine.Random.Range(0, shotClips.Length);
        AudioSource.PlayClipAtPoint(shotClips[indexSound], transform.position);
    }

    void playBulletFallSound()
    {
        AudioSource.PlayClipAtPoint(bulletFall, transform.position);
    }
    
    IEnumerator CreateRayFiring(float distanceDigression, float windDigression)
    {
        Stats.AddShoted();
        StartCoroutine(CreatePriticle(getScreenPosCenter()));

        // A zero direction and zero distance make this a point test at the world position under
        // the scope's screen center. The hit is taken now but applied after the delay, in step
        // with the camera kick.
        RaycastHit2D hit = Physics2D.Raycast(getScreenPosCenter(), Vector2.zero, 0);
        yield return new WaitForSeconds(0.2f);

        if (hit.collider != null)
        {                        
            CheckHit(hit);
        }        
    }

    Vector2 getScreenPosCenter()
    {
        // z uses the near clip plane; only x and y survive the conversion to Vector2.
        return scopeCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, scopeCamera.nearClipPlane));
    }

    private void CheckHit(RaycastHit2D hit)
    {
        // Expects the struck collider's parent to be on the Character layer and the
        // EnemyController to be on that parent's parent; the collider's tag names the body part.
        GameObject colliderParent = hit.transform.parent.gameObject;
        if (colliderParent.layer == LayerMask.NameToLayer("Character"))
        {
            GameObject enemySpot = colliderParent.transform.parent.gameObject;
            EnemyController enemy = enemySpot.GetComponent<EnemyController>();

            if (enemy != null)
            {
                enemy.ShotToEnemy(hit.collider.gameObject.tag);
            }
        }       
    }

    IEnumerator CreatePriticle(Vector3 position)
    {
        Transform particle = Instantiate(shotParticles[UnityEngine.Random.Range(0, shotParticles.Length)],
            position, Quaternion.identity) as Transform;

        Destroy(particle.gameObject, 3);

        yield return null;
       
    }

    void DrawSphere(Vector3 position)
    {
        if (objectInstantiate != null)
        {
            Destroy(objectInstantiate.gameObject);
        }

        objectInstantiate = Instantiate(testPrefab, position, Quaternion.identity) as Transform;
    }
	
}
