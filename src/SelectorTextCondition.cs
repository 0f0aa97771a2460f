/*
 * Filters the Text components in targetSelector.results by font and font style, in this order:
 * remove excluded fonts, keep only expected fonts, remove excluded styles, keep only expected
 * styles. Each step is skipped when its list is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class SelectorTextCondition : SelectorCondition {
    public List<Font> exceptFonts = new List<Font>();
    public List<Font> expectFonts = new List<Font>();
    public List<FontStyle> exceptFontsStyle = new List<FontStyle>();
    public List<FontStyle> expectFontsStyle = new List<FontStyle>();
    
    public override  void Reset() {
        base.Reset();
        // This runs after base.Reset, so it replaces any type name set there.
        this.targetSelector.targetTypeName = "Text";
    }
    
    [ContextMenu("Cull Result")]
    public override void CullResult() {
        if (targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        
        for (int i = 0; i < exceptFonts.Count; i++) {
            CullObjectByExceptFont(exceptFonts[i]);
        }
        
        if (expectFonts.Count > 0) {
            CullObjectByExpectFont(expectFonts);
        }
        
        for (int i = 0; i < exceptFontsStyle.Count; i++) {
            CullObjectByExceptFontStyle(exceptFontsStyle[i]);
        }
        
        if (expectFontsStyle.Count > 0) {
            CullObjectByExpectFontStyle(expectFontsStyle);
        }
        
    }

    void CullObjectByExceptFont(Font exceptFont) {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            // Fonts are compared by reference. A null entry in exceptFonts removes texts that have
            // no font assigned.
            if ((targetSelector.results[i] as Text).font == exceptFont) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    void CullObjectByExpectFont(List<Font> expectFontList) {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            
            var textFrame = targetSelector.results[i] as Text;
            // This flag stays true unless the text's font equals some entry, so a text is removed
            // when it matches none of the expected fonts.
            var isContinue = true;
            for (int j = 0; j < expectFontList.Count; j++) {
                if (textFrame.font == expectFontList[j]) {
                    isContinue = false;
                    break;
                }
            }
            if (isContinue) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
            
        }
    }

    void CullObjectByExceptFontStyle(FontStyle exceptFontStyle) {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            if ((targetSelector.results[i] as Text).fontStyle == exceptFontStyle) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    void CullObjectByExpectFontStyle(List<FontStyle> expectFontStyleList) {
        for (int i = 0; i < targetSelector.results.Count; i++) {
            // Null and non-Text entries are passed over, so this step keeps them.
            if (targetSelector.results[i] == null || !(targetSelector.results[i] is Text)) {
                continue;
            }
            var textFrame = targetSelector.results[i] as Text;
            var isContinue = true;
            for (int j = 0; j < expectFontStyleList.Count; j++) {
                if (textFrame.fontStyle == expectFontStyleList[j]) {
                    // FontStyle is compared as a whole value, so Bold does not match
                    // BoldAndItalic.
                    isContinue = false;
                    break;
                }
            }
            if (isContinue) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
            
        }
    }
}
