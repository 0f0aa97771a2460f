using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// The "unlock all vehicles" offer, sold through unlockPanel (its preset item) and shown while a
/// car is still locked. On success every car is unlocked and the garage page refreshed.
/// </summary>
public class UnlockAllItems_Cars : MonoBehaviour
{
    public Garage targetGarage;
    public UnlockTypePanel unlockPanel;
    List<GDECarData> datas;

    public void SetDatas(List<GDECarData> cars)
    {
        datas = cars;
        unlockPanel.SetUnlockSuccessCallback(UnlockAll);
        gameObject.SetActive(cars.Exists(car => !car.isunlock));
    }

    void UnlockAll()
    {
        for (int i = 0; i < datas.Count; i++)
        {
            datas[i].isunlock = true;
        }
        gameObject.SetActive(false);
        targetGarage.FreashPage();
    }
}
