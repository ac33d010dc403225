/*
 * Logs a started, failed or completed message to the Unity console from the matching hook; loading
 * does nothing.
 */
using UnityEngine;

public class Level40 : MonoBehaviour {
    public void OnLevelLoad() {
    
    }


    public void OnLevelStart() {
        print("Level40 Started");
    }

    public void OnLevelFailed() {
        print("Level40 Failed");
    }

    public void OnLevelComplete() {
        print("Level40 Completed");
    }
}
