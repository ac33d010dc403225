/*
 * Shows xmGameData.currentCrystal in the same object's dfLabel, set once at Start and then
 * refreshed on a fixed one-second interval in Update.
 */
using UnityEngine;

public class xmCurrentCrystalLabel : MonoBehaviour {

    private dfLabel label;
    private float time;
    private float gapTime = 0.3f;

	
    void Start()
    {
        if (label == null)
        {
            label = GetComponent<dfLabel>();
        }
        label.Text = xmGameData.currentCrystal.ToString();
        time = Time.time;
	}

    void Update()
    {
        if (Time.time > time + 1f)
        {
            label.Text = xmGameData.currentCrystal.ToString();
            time = Time.time;
        }
    }
}
