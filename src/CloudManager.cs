/*
 * Spawns cloud clones from random prefabs and keeps a running count that CreateCloud raises and
 * DestroyClouds lowers; ManageClouds adds one cloud per interval while the count is below
 * maxClouds.
 */
using UnityEngine;
using System.Collections;

public class CloudManager : MonoBehaviour {

    public Cloud[] clouds;
    public int maxClouds = 5;
    public float intervalTime = 5f;
    private int numCurrentClouds;

    public void InitialCreateClouds()
    {
        // The integer Range excludes its upper bound, giving 1 or 2, and the inclusive loop then
        // creates 2 or 3 clouds.
        int numInitialClouds = Random.Range(1, 3);
        for (int i = 0; i <= numInitialClouds; i++)
        {
            CreateCloud(true);   
        }
    }
	
    public IEnumerator ManageClouds()
    {
        while (true)
        {
            if (numCurrentClouds < maxClouds)
            {
                CreateCloud(false);
            }

            yield return new WaitForSeconds(intervalTime);
        }
    }

    public void CreateCloud(bool initialCloud)
    {
        numCurrentClouds++;
        int cloudIndex = Random.Range(0, clouds.Length);
        Cloud currentCloud = clouds[cloudIndex];
        // These fields are written on the prefab itself, so the clone made by Instantiate starts
        // with them.
        currentCloud.manager = this;

        if(initialCloud){
			currentCloud.initialCloud = true;
        }else{
			currentCloud.initialCloud = false;
        }

        Instantiate(currentCloud);
    }

    public void DestroyClouds(Cloud cloud)
    {
        numCurrentClouds--;
        Destroy(cloud.gameObject);
    }
	
}
