/*
 * Tethers the player to an object it holds and passes "Use" presses to nearby objects. Each press
 * scans colliders within castRadius and offers itself to each Usable found, stopping at the first
 * that accepts. If none accepts, any held object is dropped. Setting holding turns the required
 * DistanceJoint2D on toward the new object's Rigidbody2D, or off when set to null.
 */
using UnityEngine;

[RequireComponent(typeof(DistanceJoint2D))]
public class UsePlayer : MonoBehaviour
{
    HoldUsable _holding;
    public HoldUsable holding
    {
        get { return _holding; }
        set
        {
            _holding = value;
            if (_holding != null)
            {
                var rbody = _holding.GetComponent<Rigidbody2D>();
                joint.connectedBody = rbody;
                // The held object needs a Rigidbody2D, and the joint anchors at its local center
                // of mass.
                joint.connectedAnchor = rbody.centerOfMass;
                joint.enabled = true;
            }
            else
            {
                joint.connectedBody = null;
                joint.enabled = false;
            }
        }
    }
    DistanceJoint2D joint;

    public float castRadius = 4;

    /// <summary>
    /// This buffer holds six results, so any further overlapping colliders are ignored.
    /// </summary>
    Collider2D[] overlapResult = new Collider2D[6];

    void Awake()
    {
        joint = GetComponent<DistanceJoint2D>();
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, castRadius);
    }

    public void DoUse()
    {
        bool used = false;

        int count = Physics2D.OverlapCircleNonAlloc(transform.position, castRadius, overlapResult);

        for (int i = 0; i < count; i++)
        {
            var usable = overlapResult[i].GetComponent<Usable>();
            if (usable != null && usable.OnUsed(this))
            {
                used = true;
                break;
            }
        }

        // The held object is dropped only when no Usable accepted the press.
        if (!used)
        {
            if (holding != null) holding.Drop(this);
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Use")) DoUse();
    }
}
