// Stands in for the TDTK toolkit's ObjectPoolManager (global namespace, as DropEffect uses it): reuses inactive copies of a prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolManager
{
    private static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    private static List<GameObject> Pool(GameObject prefab)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> pool)) pools[prefab] = pool = new List<GameObject>();
        pool.RemoveAll(o => o == null);
        return pool;
    }

    /// <summary>Makes count inactive copies ready to spawn.</summary>
    public static void New(GameObject prefab, int count)
    {
        List<GameObject> pool = Pool(prefab);
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Object.Instantiate(prefab);
            obj.SetActive(false);
            pool.Add(obj);
        }
    }

    /// <summary>An inactive pooled copy or a new one, placed and shown; destroyed after duration when it is above 0.</summary>
    public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot, float duration)
    {
        List<GameObject> pool = Pool(prefab);
        GameObject obj = pool.Find(o => !o.activeSelf);
        if (obj == null) pool.Add(obj = Object.Instantiate(prefab));
        obj.transform.position = pos;
        obj.transform.rotation = rot;
        obj.SetActive(true);
        if (duration > 0) Object.Destroy(obj, duration);
        return obj;
    }
}
