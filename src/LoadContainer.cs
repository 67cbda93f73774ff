/*
 * Wraps a GameObject carried in a scene bundle. BundleLoader matches name, which is the data
 * object's name, against the bundle name.
 */
using UnityEngine;

public class LoadContainer : MonoBehaviour
{
    [SerializeField]
    private GameObject data;

    public string name => data.name;

    public void AddData(GameObject data)
    {
        this.data = data;
    }

    public GameObject GetData()
    {
        return this.data;
    }
}
