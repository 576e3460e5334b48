/*
 * Serializable wrapper around a Gradient. CopyTo writes this gradient's color and alpha keys into
 * another wrapper's existing gradient.
 */
using System;
using UnityEngine;

namespace ParticlePlayground {
	[Serializable]
	public class PlaygroundGradientC{

		public Gradient gradient = new Gradient();

		public PlaygroundGradientC(){

		}

		public void CopyTo( PlaygroundGradientC copy ){
			copy.gradient.SetKeys( this.gradient.colorKeys, this.gradient.alphaKeys );
		}

	}

}
