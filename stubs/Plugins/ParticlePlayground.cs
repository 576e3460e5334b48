// Stands in for the parts of Particle Playground (the particle plug-in) that its files in src/ParticlePlayground name
// but do not hold: no particles are simulated.
using UnityEngine;

namespace ParticlePlayground
{
	public enum EVENTBROADCASTC { }
	public enum EVENTTYPEC { }
	public enum EVENTINHERITANCEC { }

	public class PlaygroundC
	{
		public static float globalDeltaTime;
	}

	public class PlaygroundParticlesC : MonoBehaviour { }

	public class PlaygroundEventParticle { }
}
