/*
 * Each frame moves this object to the target's screen-space position as seen by mainCam, so a
 * canvas element follows the target.
 */
using UnityEngine;

public class xmHealthBar : MonoBehaviour
{
    public Camera mainCam;         //主摄像机
    public Camera healthCam;
    private Transform Transform;
    public Transform target;
    private Vector3 pos;

    void Awake()
    {
        Transform = transform;
    }

    void Update()
    {
        pos = mainCam.WorldToScreenPoint(target.position);        //世界坐标转换为屏幕坐标
        Transform.position = pos;             //保存到（血条）〖Canvas〗中


    }
}
