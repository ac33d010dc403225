/*
 * Scrolls a material by feeding it a time value that runs from 0 up to 1 and wraps, at a slower
 * rate for four named screen atlas materials.
 */
using UnityEngine;

public class ShaderScroller : MonoBehaviour {

    private Material CachedMaterial;
    private float incrementValue;
    private float deltaMod = 0.1f;

	// Use this for initialization
	void Start () {
        // Reading .material gives this renderer its own instance, which Unity names with an "
        // (Instance)" suffix; the names checked below include that suffix.
        CachedMaterial = this.gameObject.GetComponent<Renderer>().material;
        if (CachedMaterial.name == "CMDAtlas_Screens (Instance)")
        {
            deltaMod = 0.005f;
        }
        if (CachedMaterial.name == "LABAtlas_Screens (Instance)")
        {
            deltaMod = 0.005f;
        }
        if (CachedMaterial.name == "PROAtlas_Screens (Instance)")
        {
            deltaMod = 0.005f;
        }
        if (CachedMaterial.name == "TESTAtlas_Screens (Instance)")
        {
            deltaMod = 0.005f;
        }
    }

	// Update is called once per frame
	void Update () {
        if (CachedMaterial != null && CachedMaterial.HasProperty("_TimeMod"))
        {
            incrementValue += Time.deltaTime * deltaMod;
            // Keeps the value in [0, 1): at the default 0.1 per second it wraps every 10 seconds,
            // and at 0.005 every 200 seconds.
            incrementValue = incrementValue % 1;
            CachedMaterial.SetFloat("_TimeMod", incrementValue);
        }
	}
}
