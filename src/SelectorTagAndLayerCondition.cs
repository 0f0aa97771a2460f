/*
 * Filters targetSelector.results in place, in four steps. First it drops entries whose tag
 * contains an excluded tag, then keeps only entries whose tag contains an expected tag. Next it
 * drops entries on excluded layers, then keeps only entries on expected layers. An empty tag list
 * or a layer mask of Nothing skips its step.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class SelectorTagAndLayerCondition : SelectorCondition {
    public List<string> exceptTags = new List<string>();
    public LayerMask exceptLayers;
    public List<string> expectTags = new List<string>();
    public LayerMask expectLayers;
    
    public override  void Reset() {
        base.Reset();
    }
    
    [ContextMenu("Cull Result")]
    public override void CullResult() {
        if (targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < exceptTags.Count; i++) {
            CullObjectByExceptTag(exceptTags[i]);
        }
        
        if (expectTags.Count > 0) {
            CullObjectByExpectTag(expectTags);
        }
        
        if (exceptLayers.value != 0) {
            CullObjectByExceptLayer(exceptLayers);
        }
        
        if (expectLayers.value != 0) {
            CullObjectByExpectLayer(expectLayers);
        }
        
        
    }

    void CullObjectByExceptTag(string exceptTag) {
        if(string.IsNullOrEmpty(exceptTag)) {
            return;
        }
        for (int i = 0; i < targetSelector.results.Count; i++) {
            // Tags match by substring, so excluding "Enemy" also removes "EnemyBoss". Empty
            // entries are skipped above because every tag contains "".
            if(targetSelector.results[i].tag.Contains( exceptTag)) {
                targetSelector.results.RemoveAt(i);
                // Stepping i back after RemoveAt re-checks the element that shifted into slot i.
                // Without it, the next entry would be skipped.
                i--;
            }
        }
    }

    void CullObjectByExpectTag(List<string> expectTags) {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            var isContinue = true;
            for (int j = 0; j < expectTags.Count; j++)
            {
                // An empty string in expectTags matches every tag, so it keeps all results.
                if(targetSelector.results[i].tag.Contains( expectTags[j]))
                {
                     isContinue = false;
                     break;
                }
            }
            if(isContinue)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
            
        }
    }

    void CullObjectByExceptLayer(LayerMask exceptLayer) {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if(targetSelector.results[i].gameObject.IsInLayerMask( exceptLayer)) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    void CullObjectByExpectLayer(LayerMask expectLayer) {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if (!targetSelector.results[i].gameObject.IsInLayerMask(expectLayer)) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
}
