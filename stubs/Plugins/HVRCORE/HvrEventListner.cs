// Stand-in for the HVR SDK's pointer event listener (global class HvrEventListner, the SDK's spelling):
// Get adds it to a GameObject once; onEnter/onExit are called with that GameObject when the
// controller pointer enters or leaves it (here from the input file's `hvr enter|exit PATH`).
using UnityEngine;

public class HvrEventListner : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onEnter;
	public VoidDelegate onExit;

	public static HvrEventListner Get(GameObject go)
	{
		HvrEventListner listener = go.GetComponent<HvrEventListner>();
		if (listener == null)
			listener = go.AddComponent<HvrEventListner>();
		return listener;
	}
}
