using DG.Tweening;
using UnityEngine;

/// <summary>
/// A paged view: the content holds the items, pageSize to a page, each page pageDistance to the
/// right of the one before; setting nowPage slides the content to that page.
/// </summary>
public class SelectType1 : MonoBehaviour
{
    public RectTransform content;
    public float pageDistance = 1000;
    public int pageSize = 10;
    public float pageTime = 0.3f;
    int page;

    public int maxPage
    {
        get { return (content.childCount + pageSize - 1) / pageSize; }
    }

    public int nowPage
    {
        get { return page; }
        set
        {
            page = value;
            content.DOKill();
            Vector3 target = content.anchoredPosition3D;
            target.x = -pageDistance * page;
            content.DOAnchorPos3D(target, pageTime).SetUpdate(true);
        }
    }
}
