using UnityEngine;

public class MapItem : MonoBehaviour
{
    public int id;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
