using UnityEngine;
/// <summary>
/// Runs in edit mode too, so the shared materials update while the scene is being edited.
/// </summary>
[ExecuteInEditMode]
public class BuildLightmapDayTimeHandle : MonoBehaviour
{
    public Material[] buildMaterials;
    public float currentLightValue;
    public float dayTimeStart = 9;
    public float dayTimeEnd = 18;
    public bool isDay = true;
    private bool hasSetLight = false;
    // Update is called once per frame
    void Update()
    {
        Freash();
    }
    void Freash()
    {
        if (LanvozaDayTimeSystem.GetSington() == null)
        {
            return;
        }
        // Both bounds are exclusive: times of exactly 9 or 18 count as night.
        if ((LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd))
        {
            ChangeToDay();
        }
        else
        {
            ChangeToNight();
        }
    }

    void ChangeToDay()
    {
        // The value is written on the first call, then only on a change of state, not every frame,
        // so an initial day time also replaces a night value the shared materials kept.
        if(!isDay || !hasSetLight)
        {
            isDay = true;
            SetLightValue(0);
        }
    }
    void ChangeToNight()
    {
        if (isDay || !hasSetLight)
        {
            isDay = false;
            SetLightValue(1);
        }
    }
    void SetLightValue(float targetLightValue)
    {
        currentLightValue = targetLightValue;
        hasSetLight = true;
        SetLightValue();
    }
    [ContextMenu("SetLightValue")]
    void SetLightValue()
    {
        for (int i = 0; i < buildMaterials.Length;i++ )
        {
            if (buildMaterials[i] != null)
            {
                // Day sets the shader value 0 and night sets 1, written to the shared material
                // assets.
                buildMaterials[i].SetFloat("_LightValue", currentLightValue);
            }
        }
    }
}
