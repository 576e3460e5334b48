/*
 * Caches a Transform's position, direction vectors, rotation, inverse rotation and scale so later
 * code can read plain values. Update refreshes the cache and sets available. UpdateMatrix and
 * SetLocalPosition only act when available is true, so Update or SetFromTransform must run first.
 * GetFromTransform writes the cached position, rotation and scale onto another Transform.
 */
using System;
using UnityEngine;

namespace ParticlePlayground{

	[Serializable]
	public class PlaygroundTransformC{

		public Transform transform;
		public int instanceID;
		public bool available;
		
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 previousPosition;
		public Vector3 forward;
		public Vector3 up;
		public Vector3 right;
		public Quaternion rotation;
		public Quaternion inverseRotation;
		public Vector3 localScale;

		public bool unfolded;

		public Matrix4x4 transformMatrix = new Matrix4x4();

		public PlaygroundTransformC(){

		}

		public bool Update(){

			// Unity's overloaded equality treats a destroyed Transform as null, so this also marks
			// destroyed transforms unavailable.
			if( this.transform != null ){
				this.instanceID = this.transform.GetInstanceID();

				// The old cached position moves here before being overwritten. On the first call
				// it is the default zero vector.
				this.previousPosition = this.position;
				this.position = this.transform.position;
				this.forward = this.transform.forward;
				this.up = this.transform.up;
				this.right = this.transform.right;
				this.rotation = this.transform.rotation;
				// Negating x, y and z of a unit quaternion gives its conjugate, which equals its
				// inverse rotation.
				this.inverseRotation = this.rotation;
				this.inverseRotation.x = -this.inverseRotation.x;
				this.inverseRotation.y = -this.inverseRotation.y;
				this.inverseRotation.z = -this.inverseRotation.z;
				this.localScale = this.transform.localScale;

				this.available = true;
			}else{
				this.available = false;
			}

			return this.available;

		}

		public void UpdateMatrix(){
			if( this.available ){
				// Built from the cached values of the last Update, using localScale rather than
				// the world scale.
				this.transformMatrix.SetTRS( this.position, this.rotation, this.localScale );
			}
		}

		public bool IsSameAs( Transform comparer ){
			return ( this.transform == comparer );
		}

		public void SetZeroRotation(){
			this.rotation = Quaternion.identity;
		}

		public void SetFromTransform( Transform otherTransform ){
			this.transform = otherTransform;
			Update();
		}

		public void GetFromTransform( Transform otherTransform ){
			otherTransform.position = this.position;
			otherTransform.rotation = this.rotation;
			otherTransform.localScale = this.localScale;
		}

		public void SetLocalPosition( Transform otherTransform ){
			if( this.available ){
				// Stores this transform's world position expressed in otherTransform's local
				// space.
				this.localPosition = otherTransform.InverseTransformPoint( this.transform.position );
			}
		}

		public void SetPostitionAsLocal(){
			this.position = this.localPosition;
		}

		public int GetInstanceID(){
			return this.instanceID;
		}

		/// <summary>
		/// Only the transform, availability, position, direction vectors and rotation are copied.
		/// The other cached values stay at their defaults until the clone's Update runs.
		/// </summary>
		public PlaygroundTransformC Clone() {
			var clone = new PlaygroundTransformC();

			clone.transform = this.transform;
			clone.available = this.available;

			clone.position = this.position;
			clone.forward = this.forward;
			clone.up = this.up;
			clone.right = this.right;
			clone.rotation = this.rotation;

			return clone;
		}

	}

}
