// Stand-in for the Unity engine: the particle emitter and particle system. No particle is made;
// each keeps whether it emits.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}
}
