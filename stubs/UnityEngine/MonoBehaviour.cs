// Stand-in for UnityEngine.MonoBehaviour and its coroutines (Unity engine): Start once before the
// first Update, coroutines by name or by IEnumerator, WaitForSeconds on scaled time,
// WaitForEndOfFrame, InvokeRepeating.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int yieldFrame;
		internal float resumeTime;
		internal bool done;

		// Runs the routine to its next yield; true while it is not finished.
		internal void Advance()
		{
			while (!done)
			{
				if (owner == null) { done = true; return; }
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				wait = current;
				yieldFrame = Engine.frameCount;
				if (current is WaitForSeconds w) resumeTime = Time.time + w.seconds;
				return;
			}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= resumeTime;
			if (wait is Coroutine c) return c.done;
			if (wait is AsyncOperation op) return op.isDone;
			if (wait is WWW www) return www.isDone;
			return Engine.frameCount > yieldFrame;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal override void ResetForClone(GameObject go)
		{
			base.ResetForClone(go);
			awoken = started = false;
			coroutines = new List<Coroutine>();
		}

		internal void AwakeOnce()
		{
			if (awoken) return;
			awoken = true;
			Engine.Invoke(this, "Awake", null);
			Engine.Invoke(this, "OnEnable", null);
		}

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.Call(this, methodName, value) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Run(routine, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

		Coroutine Run(IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = this, method = methodName };
			c.stack.Push(routine);
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines) if (c.method == methodName) c.done = true;
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
		}

		/// <summary>
		/// InvokeRepeating runs here as a coroutine, so StopCoroutine(null) and StopAllCoroutines
		/// end it; in Unity it is separate from coroutines, and StopAllCoroutines leaves it
		/// running.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Run(Repeat(methodName, time, repeatRate), null);

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Engine.Call(this, methodName, null);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		internal void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready(endOfFrame)) c.Advance();
			coroutines.RemoveAll(c => c.done);
		}
	}
}
