using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using milaTor.Widget;

/// <summary>
/// The popup that shows items given to the player (WidgetName.OutletsTipPanel): their icons and
/// text. Closing it runs backAction once.
/// </summary>
public class ItemsTipW : WidgetPanel
{
    public List<Image> icons = new List<Image>();
    public Text infoText;
    public UnityAction backAction;
    int shownIcons;

    /// <summary>
    /// Shows the sprites in the icon slots, after those already shown when append is set; the
    /// slots left over hide.
    /// </summary>
    public void SetIcons(bool append, params Sprite[] sprites)
    {
        int first = append ? shownIcons : 0;
        shownIcons = Mathf.Min(first + sprites.Length, icons.Count);
        for (int i = 0; i < icons.Count; i++)
        {
            if (i >= first && i < shownIcons)
            {
                icons[i].sprite = sprites[i - first];
            }
            icons[i].gameObject.SetActive(i < shownIcons);
        }
    }

    public void SetText(string text)
    {
        infoText.text = text;
    }

    /// <summary>
    /// The close button. backAction is cleared before it runs, so it may push this popup again
    /// with a new one.
    /// </summary>
    public void OnClose()
    {
        WidgetManager.Instance.Pop(Id, true);
        UnityAction action = backAction;
        backAction = null;
        if (action != null)
        {
            action();
        }
    }
}
