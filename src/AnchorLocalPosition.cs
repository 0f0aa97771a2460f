/*
 * Moves this object within its parent while its direct children keep their world positions. The
 * target is either a stored local position or the current local position scaled per axis by
 * anchorValue. Reset fills the target from the current local position.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class AnchorLocalPosition : MonoBehaviour {
    public Vector3 targetPosition;

    public Vector3 anchorValue = Vector3.one;

    private void Reset()
    {
         this.targetPosition = this.transform.localPosition;
    }

    [ContextMenu("SetToAnchorPositionWithoutChangeChildren")]
    public void SetToAnchorPositionWithoutChangeChildren()
    {    
        this.targetPosition = this.transform.localPosition;
        // The scaling is per component. For example, local (4, 2, 0) with anchorValue (0.5, 1, 1)
        // gives a target of (2, 2, 0).
        this.targetPosition.x *= anchorValue.x;
        this.targetPosition.y *= anchorValue.y;
        this.targetPosition.z *= anchorValue.z;
        this.SetToTargetPositionWithoutChangeChildren();
    }

    [ContextMenu("SetToTargetPositionWithoutChangeChildren")]
    public void SetToTargetPositionWithoutChangeChildren()
    {
        var oldPosition = this.transform.position;
        this.transform.localPosition = this.targetPosition;
        // Each child is shifted back by the parent's world move. If the parent moves by (2, 0, 0),
        // a child at world (5, 0, 0) is carried to (7, 0, 0) and then returned to (5, 0, 0). Only
        // position is restored this way.
        var offset = this.transform.position - oldPosition;
        for(int i = 0;i < this.transform.childCount; i++)
        {
            var child = this.transform.GetChild(i);
            child.transform.position -= offset;
        }
    }
}
