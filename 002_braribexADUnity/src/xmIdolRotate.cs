using UnityEngine;

public class xmIdolRotate : MonoBehaviour
{
    public bool canRotate = false;
    public Transform thisT;

    // Use this for initialization
    void Awake()
    {
        canRotate = false;
    }

    public void CanRotate()
    {
        canRotate = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (canRotate == true)
        {
            thisT.RotateAroundLocal(Vector3.up, 2 * Time.deltaTime);
        }
    }
}
