/*
 * Serializable plane that follows a Transform. UpdatePlane rebuilds it from the transform's up
 * vector and its position plus offset. Clone copies the settings and shares the same Transform
 * reference.
 */
using System;
using UnityEngine;

namespace ParticlePlayground{
	[Serializable]
	public class PlaygroundColliderC{

		public bool enabled = true;
		
		public Transform transform;
		public Vector3 offset;
		
		public Plane plane = new Plane();

		public PlaygroundColliderC(){
			
		}

		public void UpdatePlane(){
			// With no transform set, the plane keeps whatever value it last had.
			if( !this.transform ) return;
			this.plane.SetNormalAndPosition( this.transform.up, this.transform.position + this.offset );
		}

		public PlaygroundColliderC Clone(){
			var clone = new PlaygroundColliderC();
			
			clone.enabled = this.enabled;
			clone.transform = this.transform;
			clone.plane = new Plane( this.plane.normal, this.plane.distance );
			clone.offset = this.offset;
			
			return clone;
		}

	}

}
