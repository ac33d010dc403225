/*
 * Level hooks where only failure and completion log a message; Hulk waits two end-of-frame yields,
 * then grants the player's minor crystal power if a player exists and raises the game manager's
 * alarm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level1 : MonoBehaviour
{
    public void OnLevelLoad()
    {
    }

    public void OnLevelStart()
    {
    }

    public void OnLevelFailed()
    {
        print("Level1 Failed");
    }

    public void OnLevelComplete()
    {
        print("Level1 Completed");
    }

    private IEnumerator Hulk()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if (csGameManager.Player != null)
        {
            csGameManager.Player.ActivateMinorCrystalPower();
        }
        csGameManager.ActivateStephenAlarm();
    }
}
