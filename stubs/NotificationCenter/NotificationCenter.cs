// Stand-in for the NotificationCenter script: observers get SendMessage(name, notification) when a name is posted.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter : MonoBehaviour
{
    static NotificationCenter defaultCenter;

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                GameObject go = new GameObject("Default Notification Center");
                DontDestroyOnLoad(go);
                defaultCenter = go.AddComponent<NotificationCenter>();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list)) observers[name] = list = new List<Component>();
        if (!list.Contains(observer)) list.Add(observer);
    }

    public void PostNotification(Component aSender, string aName)
    {
        PostNotification(aSender, aName, null);
    }

    // Destroyed observers are dropped; live ones get the notification by SendMessage.
    public void PostNotification(Component aSender, string aName, Hashtable aData)
    {
        List<Component> list;
        if (!observers.TryGetValue(aName, out list)) return;
        list.RemoveAll(o => o == null);
        Notification note = new Notification(aSender, aName, aData);
        foreach (Component observer in list.ToArray())
        {
            if (observer != null) observer.SendMessage(aName, note, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component aSender, string aName, Hashtable aData)
        {
            sender = aSender;
            name = aName;
            data = aData;
        }
    }
}
