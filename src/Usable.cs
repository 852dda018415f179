using UnityEngine;

public abstract class Usable : MonoBehaviour {
	/// <summary>
	/// Returns whether the use was taken; the player's search stops at the first that takes it.
	/// </summary>
	public abstract bool OnUsed(UsePlayer user);
}
