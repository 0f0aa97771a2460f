/*
 * Saves a component's fields as name, type and value strings and restores them by reflection. A
 * subclass overrides GetExData to clear the list and call RegisterValue or RegisterListValue for
 * each field. SetExData walks such a list, looks up a field by name and parses the value according
 * to the recorded type name. Lists travel as comma-joined text. The node classes pair a prefab and
 * its transform values with such a list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EasyPrefabsStringData
{
    public string Name;
    public string type;
	public string value;

	public EasyPrefabsStringData ()
	{
		
	}

    public override string ToString ()
	{
		// Produces text such as "(speed,System.Single, 2.5)".
		return "("+Name+","+type+", "+value+")";
	}
}

/// <summary>
/// Easy prefab ex data.
/// </summary>
public  class EasyPrefabExData : MonoBehaviour {
	public delegate T ParseMethod<T>(string str);

	[HideInInspector]
	public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();

    /// <summary>
    /// Overrides must call this first and then register their fields, or entries from earlier calls
    /// stay in the list.
    /// </summary>
    public virtual void GetExData() {

        dataList.Clear();
		}

    public  virtual void SetExData(List<EasyPrefabsStringData> list) {
		
		for (int i = 0; i < list.Count; i++) {
			
			try {
					// GetField without binding flags finds only public fields whose name matches
					// exactly.
					FieldInfo field = this.GetType ().GetField (list[i].Name);
					
					if (field != null) {
						if (list [i].type == "System.Boolean") {
							
							field.SetValue (this, bool.Parse (list [i].value));
						} else if (list [i].type == "System.Single") {
							field.SetValue (this, float.Parse (list [i].value));
						} else if (list [i].type == "System.Int32") {
							field.SetValue (this, int.Parse (list [i].value));

						} else if (list [i].type == "System.String") {
							field.SetValue (this, list [i].value);
						}else if (list [i].type == "List.System.Boolean") {
							field.SetValue (this, StringToList<bool> (list[i].value,bool.Parse));
						} else if (list [i].type == "List.System.Single") {
							field.SetValue (this, StringToList<float> (list[i].value,s => float.Parse (s, CultureInfo.InvariantCulture)));
						} else if (list [i].type == "List.System.Int32") {
							// Type names with no branch here, such as enums, are skipped, so
							// subclasses handle them in their own overrides.
							field.SetValue (this, StringToList<int> (list[i].value,int.Parse));
						} 
					}
					else {
						Debug.Log (gameObject.name + " didn't have a field :(" + list [i].Name+")",gameObject);
					}

					} catch (System.Exception) {
					// A parse or set failure is logged, and the loop goes on with the next entry.
					Debug.LogError (gameObject.name + " -> Field Name "+list[i].Name+" Set Value Error  -> type "+list[i].type+" ->value  "+ list[i].value,gameObject);
					}


		}
	}
    public static EnumType GetEnumValue<EnumType>(string enumTypeValueString)
    {
        // If parsing fails, the enum's zero value is returned.
        EnumType result = default(EnumType);
        try
        {
            result = (EnumType)Enum.Parse(typeof(EnumType), enumTypeValueString);
        }
        catch (Exception e)
        {
            Debug.LogError("Parse Error:" + e.Message);
        }
        
		return result;
    }

    public void RegisterValue<T>(T addValue, string variable)
    {
        EasyPrefabsStringData data = new EasyPrefabsStringData();
        data.Name = variable;
        // The type name comes from the runtime value, so addValue must not be null.
        // RegisterValue<int>(3, "JumpTo") stores ("JumpTo", "System.Int32", "3"), which matches a
        // branch in SetExData.
        data.type = addValue.GetType().FullName;
        data.value = addValue.ToString();
        dataList.Add(data);
    }
    public void RegisterListValue<T>(List<T> addValue, string variable)
    {
        EasyPrefabsStringData data = new EasyPrefabsStringData();
        data.Name = variable;
        // List<float> is recorded as "List.System.Single", the name SetExData checks for.
        data.type = "List."+typeof(T).FullName;
        data.value = ListToString<T>(addValue);
        dataList.Add(data);
    }

    public static string ListToString<T>(List<T> list) 
	{
        string re = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            // Elements must not contain commas, because StringToList splits on every comma. Numbers
            // are written in the invariant culture, so a decimal comma never appears.
            re += Convert.ToString(list[i], CultureInfo.InvariantCulture);
            // Commas go only between elements, so an empty list gives an empty string, and
            // StringToList turns that back into an empty list.
            if (i != list.Count - 1)
            {
                re += ",";
            }
        } 

        return re;
    }

    public static List<T> StringToList<T>(string value, ParseMethod<T> typeParse) 
	{

        List<T> re = new List<T>();
        if (string.IsNullOrEmpty(value) == false)
        {
            string[] strlist = value.Split(new char[] { ',' });
            for (int i = 0; i < strlist.Length; i++)
            {
                // Each piece is trimmed, so "1, 2,3" parses to 1, 2 and 3. An empty piece such as
                // the middle of "1,,2" is passed to the parser as "".
                re.Add(typeParse(strlist[i].Trim()));
            }
           
        }
        
        return re;
    }
}

/// <summary>
/// Easy prefab node data.
/// </summary>
[System.Serializable]
public class EasyPrefabNodeData
{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public int depth;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;
    public bool isFirsrOfChild;
}

public class EasyPrefabNodeDataTree {
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;

    /// <summary>
    /// Child nodes of this node.
    /// </summary>
    public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();
}
