using UnityEngine;

/// <summary>
/// One of the two ends of a cable.
/// </summary>
public class CableEnd : HoldUsable {
	[Tooltip("The cable's other end")]
	public CableEnd other;
	public Socket socket;
	
	public Rigidbody2D body {
		get {
			return GetComponent<Rigidbody2D>();
		}
	}
	
	public Socket otherSocket {
		get {
			return other.socket;
		}
	}
	
	public bool otherConnected {
		get {
			return otherSocket != null;
		}
	}
	
	public override bool OnUsed(UsePlayer user) {
		// Taking up a plugged end frees its socket first.
		if(user.holding == null && socket != null)
			socket.ClearConnection();
		return base.OnUsed(user);
	}
}
