// Stand-in for Unity's UnityEngine.Events: the UnityAction delegates and UnityEvent (a plain listener list).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		// Calls the listeners added before this call, in order; a listener may change the list meanwhile.
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				if (call != null) call();
		}
	}
}
