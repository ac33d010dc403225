// Stand-in for Unity's yield instructions (YieldInstruction, Coroutine, WaitForSeconds,
// WaitForEndOfFrame, WaitForFixedUpdate, CustomYieldInstruction) and AsyncOperation; the coroutine runner
// (Coroutines) reads them.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal Coroutine() { }
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal bool m_done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	// A long task the frame loop or a loader completes; subclasses set isDone/progress.
	public class AsyncOperation : YieldInstruction
	{
		bool m_isDone;
		public AsyncOperation() { }
		public bool isDone { get { return m_isDone; } protected internal set { m_isDone = value; if (value) progress = 1f; } }
		public float progress { get; protected internal set; }
		public bool allowSceneActivation { get { return m_allow; } set { m_allow = value; } }
		bool m_allow = true;
	}
}
