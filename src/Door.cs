using UnityEngine;

/// <summary>
/// A shut door blocks the way with its collider.
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class Door : MonoBehaviour
{
    Collider2D blocker;

    void Awake()
    {
        blocker = GetComponent<Collider2D>();
    }

    public bool IsOpen()
    {
        return !blocker.enabled;
    }

    public void Open()
    {
        blocker.enabled = false;
    }

    public void Close()
    {
        blocker.enabled = true;
    }
}
