/*
 * Serializable holder of three independent flags, one for each of the x, y and z axes.
 */
using System;

namespace ParticlePlayground{

	[Serializable]
	public class PlaygroundAxisConstraintsC{

		public bool x;
		public bool y;
		public bool z;

		public PlaygroundAxisConstraintsC(){

		}

	}

}
