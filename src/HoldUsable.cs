using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class HoldUsable : Usable {
	public override bool OnUsed(UsePlayer user) {
		// A player with full hands is refused, so its use goes on to the next usable.
		if(user.holding != null)
			return false;
		user.holding = this;
		return true;
	}
	
	public void Drop(UsePlayer user) {
		user.holding = null;
	}
}
