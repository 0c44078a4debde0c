// Stand-in for UnityEngine's coroutine types (Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, AsyncOperation; Unity engine, not available here): the engine resumes each at its point of the frame.
using System;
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

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// A scene load from Application.LoadLevelAsync; it happens at the end of a frame once activation is allowed.
	public class AsyncOperation : YieldInstruction
	{
		internal readonly string scene;
		internal AsyncOperation(string scene) { this.scene = scene; allowSceneActivation = true; }

		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal const int Fixed = 0, Update = 1, EndOfFrame = 2;

		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		int waitFrame;
		float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal bool Ready(int phase)
		{
			if (wait is WaitForFixedUpdate) return phase == Fixed;
			if (wait is WaitForEndOfFrame) return phase == EndOfFrame;
			if (phase != Update || Time.frameCount <= waitFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= resumeAt;
			if (wait is AsyncOperation op) return op.isDone;
			if (wait is Coroutine co) return co.done;
			return true;
		}

		// Runs to the next yield; a yielded IEnumerator runs nested at once.
		internal void Step()
		{
			while (!done)
			{
				if (stack.Count == 0) { done = true; return; }
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.Report(e); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
				wait = top.Current;
				waitFrame = Time.frameCount;
				if (wait is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
		}
	}
}
