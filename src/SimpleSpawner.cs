/*
 * Keeps one prefab instance alive: when none exists and no spawn is pending, it waits 5 seconds
 * and instantiates the prefab at this transform. isRunning stops Update from starting a second
 * wait meanwhile. A spawned object with a NavigationEntity joins the tagged FlockCreator's flock
 * if that manager exists.
 */
using System.Collections;
using UnityEngine;

public class SimpleSpawner : MonoBehaviour
{
    public GameObject prefab;

    private GameObject instance;
    private bool isRunning;

    private void Update()
    {
        if (instance == null && !isRunning)
        {
            StartCoroutine("Spawn", (float) 5);
        }
    }

    private IEnumerator Spawn(float time)
    {
        isRunning = true;

        yield return new WaitForSeconds(time);

        instance = (GameObject) (Instantiate(prefab, transform.position, transform.rotation));

        if (instance.GetComponentInChildren<NavigationEntity>() != null)
        {
            FlockCreator crea = Hierarchy.GetComponentWithTag<FlockCreator>("Managers");
            
            if (crea)
            {
                crea.AddToFlock(instance.GetComponentInChildren<NavigationEntity>());
            }
        }

        isRunning = false;
    }
}
