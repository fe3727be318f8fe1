/*
 * Keeps object pools alive across scenes, one per prefab listed in the inspector, in a static
 * dictionary keyed by prefab name. The first instance persists. A later copy deactivates every
 * pooled entity and destroys itself at once, so its Start never runs and the pools are built once.
 * GetPool logs a warning and returns null for a name it does not know.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PoolObjectPrefab
{
	public GameObject prefab;
	public int initialAmount;
}

public class ObjectPoolManager : MonoBehaviour {

	public static ObjectPoolManager instance;
 	public static Transform Container;
 	
 	[SerializeField]
	public List<PoolObjectPrefab> objectPrefabs;

	public static Dictionary<string, Pool> objectPool = new Dictionary<string, Pool>();

	void Awake () {
 		if (instance != null && instance != this)
 		{
            DeactivateAllEntity();
 			DestroyImmediate(gameObject);
		}
	    else
	    {
	    	instance = this;
	        transform.parent = null;
	        DontDestroyOnLoad(gameObject);
	    }
    }

	void Start() {
		Container = transform;
		InitializePools();
	}

 	public static void InitializePools() {
		foreach (PoolObjectPrefab poolObject in instance.objectPrefabs) {
			Pool pool = Pool.Create(poolObject.prefab, poolObject.initialAmount);
			// Add throws if two listed prefabs share a name, because names are the keys.
			objectPool.Add(poolObject.prefab.name, pool);
		}
	}

  public static Pool GetPool(string name) {
  	if (objectPool.Count > 0 && objectPool.ContainsKey(name)) {
        return objectPool[name];
    }
    Debug.LogWarning("Can't find Object Pool with the name of " + name);
    return null;
  }

  public static PooledEntity GetEntityFromPool(string name) {
    Pool pool = GetPool(name);
    PooledEntity pooledObject = pool.GetEntity();
    
    return pooledObject;
  }
  
  public static PooledEntity ActivateFromPool(string name) {
    Pool pool = GetPool(name);
    PooledEntity pooledObject = pool.ActivateEntity();
    
    return pooledObject;
  }
  
	public static void DeactivateAllEntity() {
		foreach (KeyValuePair<string, Pool> keyValue in objectPool) 
		{
			foreach (PooledEntity pooledObject in keyValue.Value.pooledObject) 
			{
				pooledObject.Deactivate();
			}
		}
	}
}
