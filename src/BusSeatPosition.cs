/*
 * Holds one seat's indices, occupant and walking paths, which the seat manager fills in, and
 * measures path lengths. The lengths are cached in private fields: SetSeatPath refreshes the cache
 * whenever a path is assigned, and the getters compute lazily while the cached value is zero or
 * below.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusSeatPosition : MonoBehaviour
{
    /// <summary>
    /// 行数
    /// </summary>
    public int rowIndex = 0;

    /// <summary>
    /// 行走的目标位置
    /// </summary>   
    public Transform targetWalkPoint;
    /// <summary>
    /// 上车时的车门索引
    /// </summary>
    public int getOnDoorIndex;

    public int getOnPathIndex;


    /// <summary>
    /// 下车时的车门索引
    /// </summary>
    public int getOffDoorIndex;

    public int getOffPathIndex;


    /// <summary>
    /// 坐定的时的目标位置
    /// </summary>
    public Transform seatedStatePotiion;

    public DancePeople people;

    /// <summary>
    /// 上车时的行走路径
    /// </summary>
    public List<Transform> getOnPath = new List<Transform>();

    /// <summary>
    /// -1 marks a length not yet computed. Because the test is &lt;= 0, a path of zero length is
    /// recomputed on every read.
    /// </summary>
    private float _getOnPathLength = -1f;

    public float getOnPathLength
    {
        get
        {
            if(_getOnPathLength <= 0f)
            {
                _getOnPathLength = CaculatePathLength(getOnPath);
            }
            return _getOnPathLength;
        }
    }

    /// <summary>
    /// 下车时的行走路径
    /// </summary>
    public List<Transform> getOffPath = new List<Transform>();

    private float _getOffPathLength = -1f;
    public float getOffPathLength
    {
        get
        {
            if (_getOffPathLength <= 0f)
            {
                _getOffPathLength = CaculatePathLength(getOffPath);
            }
            return _getOffPathLength;
        }
    }

    [ContextMenu("GetSeatedStatePosition")]
    public void GetSeatedStatePosition()
    {
        // Takes the first child as the seated pose that the manager's Update eases occupants
        // toward; with no children the field is left unchanged.
        if (transform.childCount > 0)
        {
            seatedStatePotiion = transform.GetChild(0);
        }
    }

    /// <summary>
    ///  设置座位的路径信息
    /// </summary>
    /// <param name="path"></param>
    /// <param name="getOnFlag"></param>
    public void SetSeatPath(List<Transform> path , bool getOnFlag)
    {
        if (getOnFlag)
        {
            getOnPath = path;
            _getOnPathLength = CaculatePathLength(getOnPath);
        }
        else
        {
            getOffPath = path;
            _getOffPathLength = CaculatePathLength(getOffPath);
        }
     
    }

    /// <summary>
    /// 计算路径长度
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static float CaculatePathLength(List<Transform> path)
    {
        float resultValue = 0f;
        Vector3 subtraction = Vector3.zero;
        // Sums the horizontal distances between consecutive points with y zeroed: points (0,0,0)
        // and (3,5,4) add 5. An empty or one-point path gives 0.
        for (int i = 0; i < path.Count; i++)
        {
            if (i != path.Count - 1)
            {
                subtraction = path[i].position - path[i + 1].position;
                subtraction.y = 0f;
                resultValue += subtraction.magnitude;
            }
        }
        return resultValue;
    }
}
