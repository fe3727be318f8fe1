using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds reusable instances of one original object
/// </summary>
public class Pool : MonoBehaviour 
{
    #region Private Fields

	private int index;
	private GameObject obj;

	#endregion

	#region Public Fields

	public List<PooledEntity> pooledObject = new List<PooledEntity>();

	#endregion

	#region Properties

	public List<PooledEntity> PooledObject {
		get {
			return this.pooledObject;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Static factory to create and store the pooled object
	/// </summary>
	/// <returns>The pool.</returns>
	/// <param name="obj">The original gameobject object.</param>
	/// <param name="amount">Amount.</param>
	public static Pool Create (GameObject obj, int amount){
		// The pool object is parented under the shared container so every pool sits in one place
		// in the hierarchy.
		var pool = new GameObject (obj.name + "-Pool");
		pool.transform.parent = ObjectPoolManager.Container;

		// Populate runs immediately, so the returned pool already holds its instances.
		var newPool = pool.AddComponent<Pool> ();
		newPool.Populate (obj, amount);
		return newPool;
	}

	/// <summary>
	/// Stops at the first instance lacking a PooledEntity and keeps the ones made so far; index
	/// stays at the count actually added.
	/// </summary>
	public void Populate(GameObject obj, int amount){
		// keep a reference to original object
		this.obj = obj;
		for (int i = 0; i < amount; i++) {
			var entity = Instantiate (obj);
			PooledEntity pooledEntity = entity.GetComponent<PooledEntity> ();

			if (pooledEntity == null) {
				Debug.LogWarning ("Can't find [PooledEntity] component in " + obj.name);
				DestroyImmediate (entity);
				return;
			}

			// Names are numbered from 01 with two digits, e.g. amount 3 gives "-01", "-02", "-03".
			entity.name = obj.name + "-" + (i+1).ToString ("D2");
			entity.transform.parent = this.transform;
			// Instances start inactive, which is what marks them as free for ActivateEntity and
			// GetEntity.
			entity.SetActive (false);
			pooledObject.Add (pooledEntity);
			index = i + 1;
		}
	}

	/// <summary>
	/// Add new entity and return it if the pool is not sufficient
	/// </summary>
	/// <returns>The and return entity.</returns>
	public PooledEntity AddAndReturnEntity(){
		// Continues numbering after Populate, so with 3 prefilled the next name ends in "-04".
		index++;
		var entity = Instantiate (obj);
		PooledEntity pooledEntity = entity.GetComponent<PooledEntity> ();

		if( pooledEntity == null){
			Debug.LogWarning ("Can't find [PooledEntity] component in " + obj.name);
			DestroyImmediate (entity);
			return null;
		}

		entity.name = obj.name + "-" + index.ToString ("D2");
		entity.transform.parent = this.transform;
		// The new instance is not deactivated here, so it is active in the hierarchy when
		// returned.
		pooledObject.Add (pooledEntity);
		return pooledEntity;
	}

	/// <summary>
	/// Reuses the first inactive entity in list order and only grows the pool when all are active.
	/// </summary>
	public PooledEntity ActivateEntity(){
		//looping pooled entities
		foreach (PooledEntity pooled in pooledObject) {
			//check pooled entity activation
			if (!pooled.IsActivated) {
				pooled.Activate ();
				return pooled;
			}
		}

		return AddAndReturnEntity ();
	}

	/// <summary>
	/// Unlike ActivateEntity, hands back an entity that is left inactive; the caller must activate
	/// it.
	/// </summary>
	public PooledEntity GetEntity(){
		//looping pooled entities
		foreach (PooledEntity pooled in pooledObject) {
			//check pooled entity activation
			if (!pooled.IsActivated) {
				pooled.gameObject.SetActive (false);
				return pooled;
			}
		}

		// AddAndReturnEntity returns null when the prefab lacks PooledEntity; that null is handed on.
		var tempPool = AddAndReturnEntity ();
		if (tempPool != null)
			tempPool.gameObject.SetActive (false);
		return tempPool;
	}
		
	#endregion

}
