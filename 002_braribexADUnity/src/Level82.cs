/*
 * Declares the load, start, failed and complete level hooks, each of which does nothing at all.
 */
using UnityEngine;

public class Level82 : MonoBehaviour {
    public void OnLevelLoad() {
    
    }


    public void OnLevelStart() {
        
    }

    public void OnLevelFailed() {
        
    }

    public void OnLevelComplete() {
        
    }
}
