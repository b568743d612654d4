// Stand-in for the FMOD Studio integration for Unity: the event emitter component and its
// parameters. Nothing plays; each parameter value set by the game is kept on the emitter,
// where the host can read it back with GetValue.
using System.Collections.Generic;
using UnityEngine;

public class FMOD_StudioEventEmitter : MonoBehaviour
{
	Dictionary<string, float> parameterValues;

	public FMOD.Studio.ParameterInstance getParameter(string name)
	{
		return new FMOD.Studio.ParameterInstance(this, name);
	}

	// The last value the game set for this parameter, or 0 if it never set one.
	public float GetValue(string name)
	{
		float value;
		if (parameterValues != null && name != null && parameterValues.TryGetValue(name, out value))
			return value;
		return 0f;
	}

	// The names of the parameters the game set, for the host's dump.
	public IEnumerable<string> ParameterNames()
	{
		return parameterValues != null ? parameterValues.Keys : (IEnumerable<string>)new string[0];
	}

	internal void StoreValue(string name, float value)
	{
		if (parameterValues == null)
			parameterValues = new Dictionary<string, float>();
		parameterValues[name] = value;
	}
}

namespace FMOD.Studio
{
	// One named parameter of an emitter's event.
	public class ParameterInstance
	{
		readonly FMOD_StudioEventEmitter emitter;
		readonly string name;

		internal ParameterInstance(FMOD_StudioEventEmitter emitter, string name)
		{
			this.emitter = emitter;
			this.name = name;
		}

		public void setValue(float value)
		{
			if (name != null)
				emitter.StoreValue(name, value);
		}
	}
}
