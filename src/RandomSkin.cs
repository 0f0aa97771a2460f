using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Assigns one random material from the list to all target renderers, replacing the source material
/// or the one applied before.
/// </summary>
public class RandomSkin : MonoBehaviour
{
    /// <summary>
    /// 需要修改的物件
    /// </summary>
    public Material sourceMaterial;
    /// <summary>
    /// 随机到的物件
    /// </summary>
    public Material randomMaterial;
    /// <summary>
    /// 当前使用的物件
    /// </summary>
    public Material nowUsedMaterial;
    /// <summary>
    /// 目标材质列表
    /// </summary>
    public List<Material> targetMaterialList = new List<Material>();
    /// <summary>
    /// 目标渲染对象
    /// </summary>
    public List<Renderer> targetRendererList = new List<Renderer>();
    public void Start()
    {
        RandomSkip();
    }
    /// <summary>
    /// 随机材质
    /// </summary>
    [ContextMenu("RandomSkip")]
    public void RandomSkip()
    {
        // The modulo keeps the index in range; an empty list makes this throw.
        randomMaterial = targetMaterialList[Random.Range(0, targetMaterialList.Count * 100) % targetMaterialList.Count];
        ReplaceWheelMaterial();
    }

    /// <summary>
    /// 替换轮子贴图
    /// </summary>
    [ContextMenu("ReplaceWheelMaterial")]
    public void ReplaceWheelMaterial()
    {
        for (int i = 0; i < targetRendererList.Count; i++)
        {
            if (targetRendererList[i] != null)
            {
                // sharedMaterials edits the shared asset reference, so renderers using it are
                // changed without per-instance copies.
                Material[] materials = targetRendererList[i].sharedMaterials;
                if (nowUsedMaterial == null)
                { ReplaceMaterialArray(ref materials, sourceMaterial, randomMaterial); }
                else
                {
                    ReplaceMaterialArray(ref materials, nowUsedMaterial, randomMaterial);
                }
                targetRendererList[i].sharedMaterials = materials;
            }
        }
        // Remembers what was applied, once all renderers have it, so the next call replaces this
        // material instead of the original source.
        nowUsedMaterial = randomMaterial;
    }
    /// <summary>
    /// 获取渲染对象
    /// </summary>
    [ContextMenu("GetRendererList")]
    public void GetRendererList()
    {
        targetRendererList.Clear();
        targetRendererList.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
    }
    public static void ReplaceMaterialArray(ref Material[] current,Material old,Material targetNew)
    {
        for (int i = 0; i < current.Length; i++)
        {
            if(old ==current[i])
            {
                current[i] = targetNew;
            }
        }
    }
}
