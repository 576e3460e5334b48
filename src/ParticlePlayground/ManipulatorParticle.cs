/*
 * Serializable pair of integers, a particle system id and a particle id, both set by the
 * constructor so that one object refers to one particle.
 */
using System;
using UnityEngine;

namespace ParticlePlayground{
	[Serializable]
	public class ManipulatorParticle{

		public int particleSystemId;
		public int particleId;

		public ManipulatorParticle( int setParticleSystemId, int setParticleId ){
			this.particleSystemId = setParticleSystemId;
			this.particleId = setParticleId;
		}

	}

}
