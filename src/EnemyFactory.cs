/*
 * Spawns enemies, civilians and animals at free spawn points in timed waves. SpawnHumanOperation
 * loops forever: it picks a type by weighted roll, finds a free spawn point for it, waits for a
 * free prefab of that type, and instantiates it, adding an arrow when the new human is not
 * visible. Two pieces of state limit concurrency: each SpawnPoint's occupied flag, and a list of
 * names of prefabs not currently alive, so each prefab has at most one live clone.
 * EnemyController.DestroyHuman releases both.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EnemyFactory : MonoBehaviour {

    public SpawnPoint[] spawnPoints;
	public SpawnPoint[] spawnAnimalPoints;
    public EnemyController[] enemies;
    public EnemyController[] civilians;
	public EnemyController[] animals;
    public RuntimeAnimatorController[] animatorList;
    public Vector2 rangeTimeEnemyFactory;
    public int maxSynchEnemy;

    public Arrow arrow;

    /// <summary>
    /// Holds names, not objects: clones are keyed by name, so prefab names must be unique across
    /// all three arrays, or two prefabs would share one slot.
    /// </summary>
    private List<string> freeHumanSet = new List<string>();
    
    private static EnemyFactory _main;
    public static EnemyFactory INSTANCE { get { return _main; } }

    void Awake()
    {
        // Each Awake overwrites the static reference, so the last instance to wake wins.
        _main = this;
    }



    void Start()
    {
        emptySpawn();
        AddAllHumanToList();
    }

    private void AddAllHumanToList()
    {
        AddArrayToHashSet(enemies);
        AddArrayToHashSet(civilians);
        AddArrayToHashSet(animals);
    }


    private void AddArrayToHashSet(EnemyController[] array)
    {
        foreach (EnemyController human in array)
        {
            AddToFreeHumanList(human);
        }
    }

    void emptySpawn()
    {
        for (int index = 0; index < spawnPoints.Length; index++)
        {
            // Every point starts free; the flag is set in CreateHuman and cleared in
            // EnemyController.DestroyHuman.
            spawnPoints[index].havaEnemySpawned = false;
        }

		for (int index = 0; index < spawnAnimalPoints.Length; index++)
		{
			spawnAnimalPoints[index].havaEnemySpawned = false;
		}
    }

    public IEnumerator SpawnHumanOperation()
    {
        while (true)
        {
            // Integer Range excludes the top, so with maxSynchEnemy 5 a wave has 2 to 4 humans.
            int numHumans = UnityEngine.Random.Range(2, maxSynchEnemy);
            for (int humanIndex = 1; humanIndex <= numHumans; humanIndex++)
            {
                // Each spawn attempt finishes, including any wait for a free prefab, before the
                // short random gap.
                yield return StartCoroutine(createHumanInCover());
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 1f));
            }
            
            yield return new WaitForSeconds(UnityEngine.Random.Range(rangeTimeEnemyFactory.x, rangeTimeEnemyFactory.y));
        }
    }

    IEnumerator createHumanInCover()
    {

        HumanType humanType = getRandomHuman();
        
        SpawnPoint currentSpawn = GetSpawnPointByHumanType(humanType);

        if (currentSpawn != null)
        {
            yield return StartCoroutine(SelectHumanArray(currentSpawn, humanType));
        }

        yield return 0;
    }
    
    HumanType getRandomHuman()
    {
        // Values run 0 to 9: 0 and 1 give a civilian (20%), 2 an animal (10%), and 3 to 9 an enemy
        // (70%).
        int humanIndex = UnityEngine.Random.Range(0, 10);
        if (humanIndex >= 0 && humanIndex <= 1)
        {
            return HumanType.Civilian;
        }
        else if (humanIndex == 2)
        {
            return HumanType.Animal;
        }
        else
        {
            return HumanType.Enemy;
        }            
    }

    SpawnPoint GetSpawnPointByHumanType(HumanType humanType)
    {
        if (humanType == HumanType.Animal)
        {
            return GetEmptySpawnPoint(spawnAnimalPoints);
        }
        else if (humanType == HumanType.Civilian)
        {
            // Civilians only use Near or Normal distance points.
            return GetNearNormalSpawnPoint(spawnPoints);
        }
        else
        {
            return GetEmptySpawnPoint(spawnPoints);
        }
    }

    SpawnPoint GetEmptySpawnPoint(SpawnPoint[] spawnArray)
    {
        // Shuffling the serialized array in place randomizes which free point is found first. Null
        // means every point is occupied, and that spawn is skipped.
        UtilArray.ShuffleArray<SpawnPoint>(spawnArray);

        for (int index = 0; index < spawnArray.Length; index++)
        {
            SpawnPoint currSpawn = spawnArray[index];

            if (currSpawn != null && !currSpawn.havaEnemySpawned)
            {
                return currSpawn;
            }
        }

        return null;
    }

    SpawnPoint GetNearNormalSpawnPoint(SpawnPoint[] spawnArray)
    {
        UtilArray.ShuffleArray<SpawnPoint>(spawnArray);

        for (int index = 0; index < spawnArray.Length; index++)
        {
            SpawnPoint currSpawn = spawnArray[index];

            if (currSpawn != null && !currSpawn.havaEnemySpawned)
            {
                if (currSpawn.distanceType == HumanDistanceType.Near || currSpawn.distanceType == HumanDistanceType.Normal)
                {
                    return currSpawn;
                }
            }
        }

        return null;

    }

    IEnumerator SelectHumanArray(SpawnPoint spawnPoint, HumanType type)
    {

        EnemyController[] list;
        switch (type)
        {
            case HumanType.Animal:
                list = animals;
                break;
            case HumanType.Civilian:
                list = civilians;
                break;
            case HumanType.Enemy:
                list = enemies;
                break;
            default:
                list = enemies;
                break;
        }

        yield return StartCoroutine(SearchHumanFromEmptyList(spawnPoint, list));
    }


    IEnumerator SearchHumanFromEmptyList(SpawnPoint spawnPoint, EnemyController[] list)
    {
        bool findFreeHumanType = false;

        // Polls every 0.1 seconds until a prefab of this type is free, so if all of them are alive
        // the wave stalls here until one is destroyed.
        while (!findFreeHumanType)
        {
            UtilArray.ShuffleArray<EnemyController>(list);

            foreach (EnemyController human in list)
            {
                if (IsFreeHuman(human))
                {
                    StartCoroutine(CreateHuman(spawnPoint, human));
                    RemoveFromFreeHumanList(human);
                    findFreeHumanType = true;
                    break;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }


    IEnumerator CreateHuman(SpawnPoint spawnPoint, EnemyController human)
    {        
        spawnPoint.havaEnemySpawned = true;
        // Setting spawnObject on the prefab before Instantiate lets the clone's Awake read it.
        human.spawnObject = spawnPoint;
        EnemyController humanCreated = Instantiate(human, spawnPoint.position, Quaternion.identity) as EnemyController;
        // Instantiate appends (Clone) to names; restoring the prefab name keeps the free-list key
        // identical when the clone returns it.
        humanCreated.name = human.name;
        CreateArrow(humanCreated.transform);
        yield return 0;
    }

    bool IsFreeHuman(EnemyController human)
    {
        if (freeHumanSet.Contains(human.name))
        {
            return true;
        }

        return false;
    }

    public void RemoveFromFreeHumanList(EnemyController human)
    {
        if (freeHumanSet.Contains(human.name))
        {
            freeHumanSet.Remove(human.name);
        }
    }

    public void AddToFreeHumanList(EnemyController human)
    {
        if (!freeHumanSet.Contains(human.name))
        {
            freeHumanSet.Add(human.name);
        }
    }

    void CreateArrow(Transform targetPos)
    {
        SpriteRenderer targetRenderer = targetPos.GetComponentInChildren<SpriteRenderer>();

        // An arrow is made only if the new human's sprite is not currently visible to any camera.
        if (!targetRenderer.isVisible)
        {
            Arrow newArrow = Instantiate(arrow) as Arrow;
            newArrow.target = targetPos;
        }
    }

}
