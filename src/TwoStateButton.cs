using UnityEngine;

/// <summary>
/// A button with a selected and a normal look; buttonName is the camera view it selects.
/// </summary>
public class TwoStateButton : MonoBehaviour
{
    public string buttonName;
    public GameObject selectState;
    public GameObject normalState;
    public bool isSelect;

    public void ChangeToSelect()
    {
        SetState(true);
    }

    public void ChangeToNormal()
    {
        SetState(false);
    }

    void SetState(bool select)
    {
        isSelect = select;
        selectState.SetActive(select);
        normalState.SetActive(!select);
    }
}
