using UnityEngine;

/// <summary>
/// Entity which can be pooled and reused
/// </summary>
public abstract class PooledEntity : MonoBehaviour, IPooledObject
{
	#region Properties

	/// <summary>
	/// Property-facade of this pooled object, if this is true means that this object is activated
	/// inside the game world
	/// </summary>
	/// <value><c>true</c> if this instance is activated; otherwise, <c>false</c>.</value>
	public bool IsActivated {
		get {
			// Uses activeInHierarchy, so an entity under an inactive parent counts as free even if
			// its own flag is set.
			return this.gameObject.activeInHierarchy;
		}
		set {
			this.gameObject.SetActive (value);
		}
	}

	/// <summary>
	/// Getter and setter for position
	/// </summary>
	public Vector3 Position {
		get { 
			return transform.position;
		}
		set { 
			transform.position = value;
		}
	}

	#endregion

	#region Methods

	#region Collision Interfacing

	/// <summary>
	/// Entities return to the pool when they leave the collider named "RecycleCollider".
	/// </summary>
	public virtual void OnTriggerExit (Collider other)
	{
		if (other.name == "RecycleCollider")
			this.Deactivate ();
	}

	#endregion

	/// <summary>
	/// Activate the entity
	/// </summary>
	public virtual void Activate ()
	{
		IsActivated = true;
	}

	/// <summary>
	/// OnActivated and OnDeactivated fire on every enable and disable, including the SetActive
	/// calls made by Pool, not only through Activate and Deactivate.
	/// </summary>
	public virtual void OnEnable(){
		OnActivated ();
	}

	public virtual void OnDisable(){
		OnDeactivated ();
	}

	public abstract void OnActivated ();
	public abstract void OnDeactivated ();

	/// <summary>
	/// Deactivate the entity
	/// </summary>
	public virtual void Deactivate ()
	{
		IsActivated = false;
	}

	#endregion
}
