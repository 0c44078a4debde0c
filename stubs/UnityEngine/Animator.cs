// Stand-in for UnityEngine.Animator, AnimatorStateInfo and StateMachineBehaviour (Unity engine; not available here): parameters, and a state machine the host lays out (states with their behaviours, transitions on a parameter or at the end of a state).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(float normalizedTime)
		{
			this.normalizedTime = normalizedTime;
		}

		public float normalizedTime { get; }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	// The states and transitions: like the controller asset, shared by the copies Instantiate makes.
	internal sealed class AnimatorStateMachine : Object
	{
		internal sealed class State
		{
			internal string name;
			internal float length;
			internal StateMachineBehaviour[] behaviours;
		}

		internal sealed class Transition
		{
			internal string from, to, param;
			internal object value;
			internal float exitTime;
		}

		internal readonly List<State> states = new List<State>();
		internal readonly List<Transition> transitions = new List<Transition>();

		internal State Find(string name)
		{
			foreach (State s in states)
				if (s.name == name) return s;
			return null;
		}
	}

	public class Animator : Behaviour
	{
		public const string AnyState = "Any State";

		AnimatorStateMachine machine;
		[NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
		[NonSerialized] AnimatorStateMachine.State current;
		[NonSerialized] float stateTime;
		[NonSerialized] string playState;
		[NonSerialized] float playTime;

		public float speed { get; set; } = 1f;

		// ---- host: the state machine. The first state added is the default one.

		public void AddState(string name, float length, params StateMachineBehaviour[] behaviours)
		{
			if (machine == null) machine = new AnimatorStateMachine();
			machine.states.Add(new AnimatorStateMachine.State { name = name, length = length, behaviours = behaviours });
		}

		// On a bool parameter or trigger (SetTrigger sets it true until a transition uses it); from may be AnyState.
		public void AddTransition(string from, string to, string param, bool value, float exitTime = -1f) { Transition(from, to, param, value, exitTime); }
		// At the end of the state (normalizedTime reaching exitTime).
		public void AddTransition(string from, string to, float exitTime = 1f) { Transition(from, to, null, null, exitTime); }

		void Transition(string from, string to, string param, object value, float exitTime)
		{
			if (machine == null) machine = new AnimatorStateMachine();
			machine.transitions.Add(new AnimatorStateMachine.Transition { from = from, to = to, param = param, value = value, exitTime = exitTime });
		}

		// The state playing (or asked for by Play and not yet entered).
		public string CurrentState { get { return playState ?? current?.name; } }

		// ---- parameters

		public void SetBool(string name, bool value) { parameters[name] = value; triggers.Remove(name); }
		public bool GetBool(string name) { return Get(name, false); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; triggers.Add(name); }

		T Get<T>(string name, T fallback) { return parameters.TryGetValue(name, out object v) && v is T t ? t : fallback; }

		// ---- playing

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		// Takes effect at the animator's next update; with no time given, a state already playing goes on.
		public void Play(string stateName, int layer, float normalizedTime)
		{
			bool keep = float.IsNegativeInfinity(normalizedTime);
			if (keep && playState == null && current != null && current.name == stateName) return;
			playState = stateName;
			playTime = keep ? 0f : normalizedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return current == null ? new AnimatorStateInfo(0) : new AnimatorStateInfo(stateTime / Length(current));
		}

		static float Length(AnimatorStateMachine.State s) { return s.length > 0 ? s.length : 1f; }

		// Called by the frame loop after the coroutines, with the scaled delta time × speed.
		internal void Tick(float dt)
		{
			if (playState != null)
			{
				string name = playState;
				playState = null;
				AnimatorStateMachine.State s = State(name);
				Enter(s, playTime * Length(s));
				return;
			}
			if (current == null)
			{
				if (machine != null && machine.states.Count > 0) Enter(machine.states[0], 0);
				return;
			}
			stateTime += dt;
			AnimatorStateMachine.Transition t = Choose();
			if (t != null)
			{
				if (t.param != null && triggers.Remove(t.param)) parameters[t.param] = false;
				Enter(State(t.to), 0);
				return;
			}
			foreach (StateMachineBehaviour b in current.behaviours)
				Call(() => b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0));
		}

		AnimatorStateMachine.State State(string name)
		{
			return machine?.Find(name) ?? new AnimatorStateMachine.State { name = name, length = 1f, behaviours = new StateMachineBehaviour[0] };
		}

		AnimatorStateMachine.Transition Choose()
		{
			if (machine == null) return null;
			foreach (string from in new[] { AnyState, current.name })
				foreach (AnimatorStateMachine.Transition t in machine.transitions)
				{
					if (t.from != from || (from == AnyState && t.to == current.name)) continue;
					if (t.exitTime >= 0 && stateTime / Length(current) < t.exitTime) continue;
					if (t.param != null && !t.value.Equals(parameters.TryGetValue(t.param, out object v) ? v : t.value is bool ? (object)false : 0)) continue;
					return t;
				}
			return null;
		}

		void Enter(AnimatorStateMachine.State s, float time)
		{
			if (current != null)
				foreach (StateMachineBehaviour b in current.behaviours)
					Call(() => b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0));
			current = s;
			stateTime = time;
			foreach (StateMachineBehaviour b in s.behaviours)
				Call(() => b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0));
		}

		static void Call(Action call)
		{
			try { call(); }
			catch (Exception e) { Engine.Report(e); }
		}

		// As in Unity 5, a deactivated animator loses its state and parameters.
		void OnDisable()
		{
			current = null;
			playState = null;
			parameters.Clear();
			triggers.Clear();
		}
	}
}
