using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// The "unlock all levels" offer, sold through unlockPanel and shown while a level is still
/// locked. On success every level is unlocked and "UnlockAllLevels" is posted.
/// </summary>
public class UnlockAllItems_Levels : MonoBehaviour
{
    public LevelSelect levelSelect;
    public UnlockTypePanel unlockPanel;
    public GDEUnLockItemData unlockItem;
    List<GDELevelDataData> datas;

    public void SetDatas(List<GDELevelDataData> levels)
    {
        datas = levels;
        unlockPanel.SetUnlockType(unlockItem, UnlockAll, false, null);
        gameObject.SetActive(levels.Exists(level => !level.isunlock));
    }

    void UnlockAll()
    {
        for (int i = 0; i < datas.Count; i++)
        {
            datas[i].isunlock = true;
        }
        gameObject.SetActive(false);
        NotificationCenter.DefaultCenter.PostNotification(levelSelect, "UnlockAllLevels");
    }
}
