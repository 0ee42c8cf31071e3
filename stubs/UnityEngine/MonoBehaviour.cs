// Stand-in for UnityEngine.MonoBehaviour and its coroutines: StartCoroutine with the yields the
// game uses (null, WaitForSeconds, WaitForEndOfFrame, WWW, AsyncOperation, another coroutine),
// Invoke/InvokeRepeating/CancelInvoke/IsInvoking. Engine.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool onEnableCalled;

		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.startCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Engine.callMethod(this, methodName, value, value != null);
			IEnumerator routine = result as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such coroutine on " + GetType().Name);
				return null;
			}
			return Engine.startCoroutine(this, routine, methodName);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.stopCoroutines(this, c => c.methodName == methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.stopCoroutines(this, c => c.routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.stopCoroutines(this, c => c == routine);
		}

		public void StopAllCoroutines()
		{
			Engine.stopCoroutines(this, c => true);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.cancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.cancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.isInvoking(this, methodName);
		}

		public bool IsInvoking()
		{
			return Engine.isInvoking(this, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal int lastStepFrame = -1;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool finished;

		public bool isDone
		{
			get { return finished; }
		}

		public float progress
		{
			// Only 0 or 1 here, where the engine reports partial progress while loading.
			// allowSceneActivation has no effect on it.
			get { return finished ? 1f : 0f; }
		}

		public bool allowSceneActivation { get; set; } = true;

		public int priority { get; set; }
	}
}
