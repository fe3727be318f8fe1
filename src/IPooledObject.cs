/// <summary>
/// What a Pool needs of the objects it holds.
/// </summary>
public interface IPooledObject
{
	bool IsActivated { get; set; }

	void Activate ();
	void Deactivate ();
}
