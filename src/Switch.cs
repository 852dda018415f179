/// <summary>
/// An abstract usable that also reports an on or off state.
/// </summary>
public abstract class Switch : Usable {
	public abstract bool GetSwitchState();
}
