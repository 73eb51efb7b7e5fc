// Stand-in for Unity's ParticleSystem: settings and play state only; no particles are simulated.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public float startSpeed = 5f, emissionRate = 10f;
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
	}
}
