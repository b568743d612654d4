// Stands in for the animation side of the Unity engine: the state-machine Animator with its
// controllers, and the legacy Animation component with its per-clip states. Nothing moves: they
// hold the parameters, speeds and the played state the scripts set and read.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// An animator controller asset: a blank placeholder with a name.
	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		readonly int m_NameHash;

		public AnimatorStateInfo(int nameHash)
		{
			m_NameHash = nameHash;
		}

		// The hash of the state last played on the layer, 0 if none was.
		public int nameHash
		{
			get { return m_NameHash; }
		}
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		// Parameters and the played state live as long as this copy does, as in the engine.
		[NonSerialized]
		Dictionary<string, bool> m_Bools;

		[NonSerialized]
		HashSet<string> m_Triggers;

		[NonSerialized]
		int m_StateHash;

		// A stable 32-bit FNV-1a of the name.
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint hash = 2166136261u;
				foreach (char c in name ?? "")
				{
					hash ^= c;
					hash *= 16777619u;
				}
				return (int)hash;
			}
		}

		public void SetBool(string name, bool value)
		{
			if (m_Bools == null)
				m_Bools = new Dictionary<string, bool>();
			m_Bools[name] = value;
		}

		public void SetTrigger(string name)
		{
			if (m_Triggers == null)
				m_Triggers = new HashSet<string>();
			m_Triggers.Add(name);
		}

		public void Play(string stateName)
		{
			m_StateHash = StringToHash(stateName);
		}

		public void Play(int stateNameHash)
		{
			m_StateHash = stateNameHash;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(m_StateHash);
		}
	}

	// One clip's playback state in a legacy Animation.
	public class AnimationState
	{
		public AnimationState(string name)
		{
			this.name = name;
		}

		public string name { get; }

		public float speed { get; set; } = 1f;
	}

	// The legacy animation player: playing from Play until Stop. Its states are its clips, made
	// on first mention by name.
	public class Animation : Behaviour, IEnumerable
	{
		// The clip names survive Instantiate; the state objects are each copy's own.
		string[] m_ClipNames = new string[0];

		[NonSerialized]
		Dictionary<string, AnimationState> m_States;

		[NonSerialized]
		bool m_Playing;

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public AnimationState this[string name]
		{
			get { return State(name); }
		}

		public bool Play()
		{
			m_Playing = true;
			return true;
		}

		public bool Play(string animation)
		{
			State(animation);
			m_Playing = true;
			return true;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public IEnumerator GetEnumerator()
		{
			EnsureStates();
			List<AnimationState> states = new List<AnimationState>();
			foreach (string clipName in m_ClipNames)
				states.Add(m_States[clipName]);
			return states.GetEnumerator();
		}

		AnimationState State(string name)
		{
			if (name == null)
				return null;
			EnsureStates();
			AnimationState state;
			if (!m_States.TryGetValue(name, out state))
			{
				string[] names = new string[m_ClipNames.Length + 1];
				Array.Copy(m_ClipNames, names, m_ClipNames.Length);
				names[m_ClipNames.Length] = name;
				m_ClipNames = names;
				state = new AnimationState(name);
				m_States[name] = state;
			}
			return state;
		}

		void EnsureStates()
		{
			if (m_States == null)
				m_States = new Dictionary<string, AnimationState>();
			foreach (string clipName in m_ClipNames)
			{
				if (!m_States.ContainsKey(clipName))
					m_States[clipName] = new AnimationState(clipName);
			}
		}
	}
}
