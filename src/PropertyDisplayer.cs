/*
 * Shows one number as up to three bars and texts: current, target and max. Each bar gets its value
 * divided by fullValue. Each text gets headerStr, then the formatted value, then trailStr. The
 * instance Fill overloads build on each other, so the three-value call also fills current and
 * target. The static overloads apply one call to every displayer in a list or array, and return
 * early on null or empty input.
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PropertyDisplayer : MonoBehaviour {
    [SerializeField]
    string _trailStr;
    /// <summary>
    /// When the stored suffix contains "{0}", that slot is filled with fullValue in the same number
    /// format. For example, "/{0}" with fullValue 100 and format "D1" reads "/100", so with
    /// headerStr "HP: " a text shows "HP: 42/100".
    /// </summary>
    public string trailStr {
        get {
            if (_trailStr.Contains("{0}")) {
                return string.Format(_trailStr, ValueToStringWithFormatCheck(fullValue,valueStringForamt));
            }
            return _trailStr;
        }
        set {
            _trailStr = value;
        }
    }

    public Text maxInfoText;
    public ProcessBar max;
    public Text targetInfoText;
    public ProcessBar target;
    public Text currentInfoText;
    public ProcessBar current;
    public float fullValue = 1;
    public string headerStr = string.Empty;
    public string valueStringForamt = "D1";

    public void Fill(float currentValue)
    {
        FillInfoValue(currentInfoText,currentValue);
        // The bar receives a fraction: 50 with fullValue 200 fills 0.25. A fullValue of 0 produces
        // an infinite or NaN fraction.
        Fill(current, currentValue / fullValue);
    }

    public void Fill(float currentValue,float targetValue)
    {
        Fill(currentValue);
        FillInfoValue(targetInfoText, targetValue);
        Fill(target, targetValue / fullValue);       
    }

    public void Fill(float currentValue, float targetValue,float maxValue)
    {   
        Fill(currentValue, targetValue);
        Fill(max, maxValue / fullValue);
        FillInfoValue(maxInfoText, maxValue);
    }

    public void FillInfoValue(Text text, float value)
    {   

        if (text != null)
        {   
            text.text = headerStr + ValueToStringWithFormatCheck(value, valueStringForamt) + trailStr;
        }
    }

    /// <summary>
    /// Integer formats such as "D1" cannot format a float, so the value is cast to int first, which
    /// truncates toward zero. For example, 2.7 becomes "2" and -2.7 becomes "-2". Other formats
    /// such as "F1" format the float directly, so 2.7 gives "2.7". A null or empty format uses the
    /// default ToString.
    /// </summary>
    public static string ValueToStringWithFormatCheck(float value,string valueFormat)
    {
        var newSrting = string.Empty;
        if (!string.IsNullOrEmpty(valueFormat))
        {
            if (RequireIntFormat(valueFormat))
            {   
                    newSrting = ((int)value).ToString(valueFormat);
            }
            else
            {   
                
                newSrting = value.ToString(valueFormat);
            }
        }
        else
        {
            newSrting = value.ToString();
        }
        return newSrting;
    }

    public static bool RequireIntFormat(string valueFormat)
    { 
        // Any format containing either letter anywhere counts as integer, not only "D" followed by
        // digits.
        return valueFormat.Contains("D") || valueFormat.Contains("d");
    }

    void Fill(ProcessBar bar,float value)
    {

        // Unassigned bars are skipped here, as FillInfoValue skips unassigned texts, so a
        // displayer can wire any subset of its three slots.
        if (bar != null)
        {   
            bar.Fill(value);
        }
        
    }

  
    
    public static void SetFullValue(List<PropertyDisplayer> displayer, float fullValue)
    {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        // The list is copied to an array and passed to the array overload. Each Fill overload
        // below follows the same pattern.
        SetFullValue(displayer.ToArray(),fullValue);
    }

    public static void SetFullValue(PropertyDisplayer[] displayer, float fullValue)
    {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].fullValue = fullValue;
        }
    }

    public static void Fill(List<PropertyDisplayer> displayer, float currentValue)
    {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        Fill(displayer.ToArray(), currentValue);
    }

    public static void Fill(PropertyDisplayer[] displayer, float currentValue)
    {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].Fill(currentValue);
        }
    }

    public static void Fill(List<PropertyDisplayer> displayer, float currentValue, float targetValue)
    {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        Fill(displayer.ToArray(), currentValue,targetValue);
    }

    public static void Fill(PropertyDisplayer[] displayer, float currentValue,float targetValue)
    {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].Fill(currentValue, targetValue);
        }
    }
    
    public static void Fill(List<PropertyDisplayer> displayer, float currentValue, float targetValue,float maxValue)
    {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        Fill(displayer.ToArray(), currentValue, targetValue,maxValue);
    }

    public static void Fill(PropertyDisplayer[] displayer, float currentValue, float targetValue,float maxValue)
    {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].Fill(currentValue, targetValue,maxValue);
        }
    }
}
