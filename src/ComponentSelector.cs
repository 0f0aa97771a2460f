using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editor tool: gathers the components named targetTypeName under this object into results, for
/// the SelectorCondition tools to narrow.
/// </summary>
public class ComponentSelector : MonoBehaviour {
    public string targetTypeName = "Transform";
    public List<Component> results = new List<Component>();

    [ContextMenu("Select")]
    public void Select() {
        results.Clear();
        var all = GetComponentsInChildren<Component>(true);
        for (int i = 0; i < all.Length; i++) {
            if (all[i].GetType().Name == targetTypeName) {
                results.Add(all[i]);
            }
        }
    }
}
