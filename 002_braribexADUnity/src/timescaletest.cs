/*
 * Logs Unity's global time scale to the console on every frame; Start does nothing.
 */
using UnityEngine;

public class timescaletest : MonoBehaviour
{
    // Use this for initialization
    void Start () 
    {
        
    }
    
    // Update is called once per frame
    void Update () 
    {
        Debug.Log(Time.timeScale);
    }
}
