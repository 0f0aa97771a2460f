using UnityEngine;
using ExtensityMethodLibrary;

/// <summary>
/// Base of the editor tools that narrow the results of the ComponentSelector beside them.
/// </summary>
public class SelectorCondition : MonoBehaviour {
    public ComponentSelector targetSelector;

    /// <summary>
    /// Runs when the tool is added: finds the selector on this object, adding one if absent.
    /// </summary>
    public virtual void Reset() {
        targetSelector = GetComponent<ComponentSelector>();
        if (targetSelector == null) {
            targetSelector = gameObject.AddComponent<ComponentSelector>();
        }
    }

    /// <summary>
    /// The base rule only drops the results that were destroyed since the selection.
    /// </summary>
    public virtual void CullResult() {
        if (targetSelector != null) {
            ExtensityMethod.ClearNullItem(ref targetSelector.results);
        }
    }
}
