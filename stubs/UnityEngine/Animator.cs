// Stand-in for Unity's Animator: the controller is an asset, so the host part moves the states with Play;
// triggers are recorded, and a state's normalizedTime grows with the time spent in it.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;

		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }

		// True for the short name "X" and the full name "Base Layer.X".
		public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
	}

	public sealed class Animator : Behaviour
	{
		string state = "";
		float enteredAt;

		public float speed = 1f;
		// Length in seconds of the states the host part plays (not part of Unity's API).
		public float stateLength = 1f;
		// Every SetTrigger, in order (not part of Unity's API).
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }

		// Enters the state ("X" or "Base Layer.X"), optionally part way through.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			state = stateName.StartsWith("Base Layer.") ? stateName.Substring("Base Layer.".Length) : stateName;
			enteredAt = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * stateLength);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state, length = stateLength, normalizedTime = (Time.time - enteredAt) / stateLength };
		}
	}
}
