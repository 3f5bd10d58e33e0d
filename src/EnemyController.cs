/*
 * Drives one spawned human (enemy, civilian or animal) from setup to removal. Awake sets the
 * sorting layer, animator controller, scale and distance from the SpawnPoint the factory assigned
 * before instantiation. ShotToEnemy disables the hit colliders and sets the death animation flag,
 * then scores by human type and body part. Dead and Escape update stats by type and then call
 * DestroyHuman, which frees the spawn point and returns the prefab name to the factory's free
 * list.
 */
using UnityEngine;
using System;

public class EnemyController : MonoBehaviour
{
    
    private Animator animatorComponent;
    public SpawnPoint spawnObject;
    public Collider2D[] colliders;
    public AudioClip[] deathSounds;
    public AudioClip[] recoilSounds;
    public SpriteRenderer enemySprite;
    public HumanType humanType;
    public HumanDistanceType distanceType;


    void Awake()
    {
        // The Animator must be fetched before ApplyAnimatorController assigns its controller.
        animatorComponent = GetComponent<Animator>();
        ApplySortingLayer();
        ApplyAnimatorController();
        setScale();
        distanceType = spawnObject.distanceType;
    }

    

    public void ShotToEnemy(string bodyName)
    {
        // Disabling the colliders first stops one body from registering a second hit.
        disableCollider();
        animatorComponent.SetBool("isDead", true);
        playRecoilSound();

        // Civilians and animals both take the penalty path.
        if (humanType != HumanType.Enemy)
        {
            ShotToCivil();
        }
        else
        {
            Stats.AddValidShoted();
            GUIManager.INSTANCE.AddTime(distanceType);

            // bodyName is the hit collider's tag, matched against the enum member names. A tag
            // that matches none still counts the valid shot and the time bonus but adds no score.
            if (bodyName == ColliderEnemyType.collider_head.ToString())
            {
                shotToHead();
            }
            else if (bodyName == ColliderEnemyType.collider_body.ToString())
            {
                shotToBody();
            }
            else if (bodyName == ColliderEnemyType.collider_feet.ToString())
            {
                ShotToFeet();
            }
        }
    }

    public void ShotToCivil()
    {
        Stats.RemoveScore();
        GUIPortableScore.INSTANCE.ShowPortableScore(-100, false, HumanDistanceType.Near);
    }


    public void ShotToFeet()
    {
        Stats.AddScore(ColliderEnemyType.collider_feet, distanceType);
        GUIPortableScore.INSTANCE.ShowPortableScore(50, true, distanceType);
    }

    public void shotToHead()
    {
        Stats.AddScore(ColliderEnemyType.collider_head, distanceType);
        GUIPortableScore.INSTANCE.ShowPortableScore(200, true, distanceType);
    }

    public void shotToBody()
    {
        Stats.AddScore(ColliderEnemyType.collider_body, distanceType);
        GUIPortableScore.INSTANCE.ShowPortableScore(100, true, distanceType);
    }

    public void playDeathSound()
    {
        // Death sounds play at volume 0.2, quieter than the 0.3 used for recoil.
        AudioSource.PlayClipAtPoint(deathSounds[UnityEngine.Random.Range(0, deathSounds.Length)], transform.position, 0.2f);
    }

    private void playRecoilSound()
    {
        AudioSource.PlayClipAtPoint(recoilSounds[UnityEngine.Random.Range(0, recoilSounds.Length)], transform.position, 0.3f);
    }
    

    public void Escape()
    {
        if (humanType == HumanType.Enemy)
        {
            Stats.AddEnemyLived();
        }
        DestroyHuman();
    }

    public void Dead()
    {
        if (humanType == HumanType.Enemy)
        {
            Stats.AddEnemyDied();
        }
        else
        {
            // Any non-enemy death, animals included, is recorded as a civilian shot.
            Stats.AddCivilShoted();
        }

        DestroyHuman();
    }

    public void DestroyHuman()
    {
        // Freeing the spawn point and the name lets the factory reuse both; the clone carries the
        // prefab's name, so the key matches.
        spawnObject.havaEnemySpawned = false;
        EnemyFactory.INSTANCE.AddToFreeHumanList(this);
        Destroy(gameObject);
    }




    public void disableCollider()
    {
        foreach (Collider2D col in colliders)
        {
            col.enabled = false;
        }
    }

    public void enableCollider()
    {
        foreach (Collider2D col in colliders)
        {
            col.enabled = true;
        }
    }

    public void ApplySortingLayer()
    {
        string sortLayerName = spawnObject.sortingLayer;
        if (sortLayerName != null)
        {
            enemySprite.sortingLayerName = sortLayerName;
        }

    }

    public void ApplyAnimatorController()
    {
        HumanMovementType spawnEnemyType = spawnObject.enemyType;
        RuntimeAnimatorController animator;

        switch (spawnEnemyType)
        {
            case HumanMovementType.Movable:
                // Range with integers excludes 2, so movable humans get controller 0 or 1;
                // animatorList needs at least three entries.
                animator = EnemyFactory.INSTANCE.animatorList[UnityEngine.Random.Range(0, 2)];
                break;
            case HumanMovementType.Standup:
                animator = EnemyFactory.INSTANCE.animatorList[2];
                break;
            default:
                animator = EnemyFactory.INSTANCE.animatorList[2];
                break;
        }

        animatorComponent.runtimeAnimatorController = animator;
    }

    public void setScale()
    {
        // The spawn point's scale is applied uniformly on all three axes.
        transform.localScale = new Vector3(spawnObject.scaleEnemy, spawnObject.scaleEnemy, spawnObject.scaleEnemy);
    }

    
}
