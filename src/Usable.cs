using UnityEngine;

public abstract class Usable : MonoBehaviour {
	/// <summary>
	/// Returns whether the use was taken.
	/// </summary>
	public abstract bool OnUsed(UsePlayer user);
}
