/*
 * Holds one math operation (Sin, Cos, Lerp, Add or Subtract) with its amount, rate and clamping
 * settings, and applies it over time to a float, a vector or a position. The clamp mode decides
 * whether the incoming value, the computed result, or neither is limited to clampFloor..clampCeil.
 * EvaluatePosition clamps relative to value3Position, so Update must refresh that position first.
 * Clone copies the settings only.
 */
using System;
using UnityEngine;

namespace ParticlePlayground{

	[Serializable]
	public class MathManipulatorProperty{

		public MATHMANIPULATORTYPE type;
		public MATHMANIPULATORPROPERTY property;

		/// <summary>
		/// None skips all clamping, and ClampInValue clamps the incoming value before the
		/// operation. ClampOutValue also lets ClampOut clamp computed results. Both modes other
		/// than None enable Clamp and ClampPosition.
		/// </summary>
		public MATHMANIPULATORCLAMP clamp = MATHMANIPULATORCLAMP.None;
		public float clampFloor = 0f;
		public float clampCeil = 10f;

		public float value = 1f;
		public Vector3 value3 = Vector3.up;
		public float rate = 1f;
		public Vector3 rate3 = Vector3.up;

		/// <summary>
		/// The target for EvaluatePosition: the position last passed to Update, plus value3. It is
		/// private, so Unity does not serialize it, and Clone does not copy it.
		/// </summary>
		private Vector3 value3Position;

		public MathManipulatorProperty(){

		}

		public void Update( Vector3 position ){
			this.value3Position = position + this.value3;
		}

		/// <summary>
		/// Applies the operation to a plain vector, one axis at a time. For Sin, an axis whose
		/// value3 is zero passes through unchanged. Otherwise, with inValue.x 2, value3.x 1,
		/// rate3.x π/2 and time 1, the result is 2 + sin(π/2)·1 = 3, which ClampOutValue with
		/// clampCeil 2.5 cuts to 2.5.
		/// </summary>
		public Vector3 Evaluate( Vector3 inValue, float time ){
			if( this.clamp == MATHMANIPULATORCLAMP.ClampInValue ){
				inValue = this.Clamp( inValue );
			}
			switch( this.type ){
				default:
					return inValue;
				case MATHMANIPULATORTYPE.Sin:
					return new Vector3( ( this.value3.x != 0 ) ? this.ClampOut( inValue.x + Mathf.Sin(time*this.rate3.x) * this.value3.x ) : inValue.x,
						( this.value3.y != 0 ) ? this.ClampOut( inValue.y + Mathf.Sin(time*this.rate3.y) * this.value3.y ) : inValue.y,
						( this.value3.z != 0 ) ? this.ClampOut( inValue.z + Mathf.Sin(time*this.rate3.z) * this.value3.z ) : inValue.z );
				case MATHMANIPULATORTYPE.Cos:
					// Cos and Lerp also pass the final vector through Clamp, so in either clamping
					// mode every axis ends within clampFloor..clampCeil.
					return this.Clamp( new Vector3( ( this.value3.x != 0 ) ? this.ClampOut( inValue.x + Mathf.Cos(time*this.rate3.x) * this.value3.x ) : inValue.x,
						( this.value3.y != 0 ) ? this.ClampOut( inValue.y + Mathf.Cos(time*this.rate3.y) * this.value3.y ) : inValue.y,
						( this.value3.z != 0 ) ? this.ClampOut( inValue.z + Mathf.Cos(time*this.rate3.z) * this.value3.z ) : inValue.z ) );
				case MATHMANIPULATORTYPE.Lerp:
					// Mathf.Lerp limits its t to 0..1, so once time·rate3 reaches 1 the axis sits
					// at value3. For example, inValue 0, value3 4, time 0.5 and rate 1 give 2.
					return this.Clamp( new Vector3( ( this.value3.x != 0 ) ? Mathf.Lerp(inValue.x, this.ClampOut(this.value3.x), time*this.rate3.x) : inValue.x,
						( this.value3.y != 0 ) ? Mathf.Lerp(inValue.y, this.ClampOut(this.value3.y), time*this.rate3.y) : inValue.y,
						( this.value3.z != 0 ) ? Mathf.Lerp(inValue.z, this.ClampOut(this.value3.z), time*this.rate3.z) : inValue.z ) );
				case MATHMANIPULATORTYPE.Add:
					// Only the increment value3·rate3·time is clamped here, not the sum. With
					// value3 (1,2,0), rate3 (2,1,1) and time 0.5, the vector (1,1,0) is added.
					return inValue + this.ClampOut( Vector3.Scale( this.value3, this.rate3 ) * time );
				case MATHMANIPULATORTYPE.Subtract:
					return inValue - this.ClampOut( Vector3.Scale( this.value3, this.rate3 ) * time );
			}
		}

		/// <summary>
		/// Treats inValue as a position, so Lerp moves toward value3Position rather than value3.
		/// Every result goes through ClampPosition, which reads the value3Position set by the last
		/// Update call.
		/// </summary>
		public Vector3 EvaluatePosition( Vector3 inValue, float time ){
			if( this.clamp == MATHMANIPULATORCLAMP.ClampInValue ){
				inValue = this.Clamp( inValue );
			}
			switch( this.type ){
				default:
					return inValue;
				case MATHMANIPULATORTYPE.Sin:
					return this.ClampPosition( new Vector3( inValue.x + Mathf.Sin(time*this.rate3.x) * this.value3.x,
						inValue.y + Mathf.Sin(time*this.rate3.y) * this.value3.y,
						inValue.z + Mathf.Sin(time*this.rate3.z) * this.value3.z ) );
				case MATHMANIPULATORTYPE.Cos:
					return this.ClampPosition( new Vector3( inValue.x + Mathf.Cos(time*this.rate3.x) * this.value3.x,
						inValue.y + Mathf.Cos(time*this.rate3.y) * this.value3.y,
						inValue.z + Mathf.Cos(time*this.rate3.z) * this.value3.z ) );
				case MATHMANIPULATORTYPE.Lerp:
					return this.ClampPosition( new Vector3( Mathf.Lerp(inValue.x, this.value3Position.x, time*this.rate3.x),
						Mathf.Lerp(inValue.y, this.value3Position.y, time*this.rate3.y),
						Mathf.Lerp(inValue.z, this.value3Position.z, time*this.rate3.z) ) );
				case MATHMANIPULATORTYPE.Add:
					return this.ClampPosition( inValue + Vector3.Scale( this.value3, this.rate3 ) * time );
				case MATHMANIPULATORTYPE.Subtract:
					return this.ClampPosition( inValue - Vector3.Scale( this.value3, this.rate3 ) * time );
			}
		}

		/// <summary>
		/// In the float form, Sin and Cos return the wave value·sin/cos(time·rate) alone, without
		/// adding inValue. Add and Subtract clamp the whole sum. A zero value leaves inValue
		/// unchanged for Sin, Cos and Lerp.
		/// </summary>
		public float Evaluate( float inValue, float time ){
			if( this.clamp == MATHMANIPULATORCLAMP.ClampInValue ){
				inValue = this.Clamp( inValue );
			}
			switch( this.type ){
				default:
					return inValue;
				case MATHMANIPULATORTYPE.Sin:
					return ( this.value != 0 ) ? this.ClampOut( Mathf.Sin(time*this.rate) * this.value ) : inValue;
				case MATHMANIPULATORTYPE.Cos:
					return ( this.value != 0 ) ? this.ClampOut( Mathf.Cos(time*this.rate) * this.value ) : inValue;
				case MATHMANIPULATORTYPE.Lerp:
					return ( this.value != 0 ) ? Mathf.Lerp(inValue, this.ClampOut(this.value), time*this.rate) : inValue;
				case MATHMANIPULATORTYPE.Add:
					return this.ClampOut( inValue + this.value * this.rate * time );
				case MATHMANIPULATORTYPE.Subtract:
					return this.ClampOut( inValue - this.value * this.rate * time );
			}
		}

		private float Clamp( float val ){
			if( this.clamp == MATHMANIPULATORCLAMP.None ) return val;
			return Mathf.Clamp( val, this.clampFloor, this.clampCeil );
		}

		private Vector3 Clamp( Vector3 val ){
			if( this.clamp == MATHMANIPULATORCLAMP.None ) return val;
			val = new Vector3( Mathf.Clamp( val.x, this.clampFloor, this.clampCeil ),
				Mathf.Clamp( val.y, this.clampFloor, this.clampCeil ),
				Mathf.Clamp( val.z, this.clampFloor, this.clampCeil ) );
			return val;
		}

		/// <summary>
		/// Clamps each axis into a window anchored at value3Position. With value3Position.y 5,
		/// clampFloor 0 and clampCeil 10, y is held within 5..15.
		/// </summary>
		private Vector3 ClampPosition( Vector3 val ){
			if( this.clamp == MATHMANIPULATORCLAMP.None ) return val;
			val = new Vector3( Mathf.Clamp( val.x, this.value3Position.x + this.clampFloor, this.value3Position.x + this.clampCeil ),
				Mathf.Clamp( val.y, this.value3Position.y + this.clampFloor, this.value3Position.y + this.clampCeil ),
				Mathf.Clamp( val.z, this.value3Position.z + this.clampFloor, this.value3Position.z + this.clampCeil ) );
			return val;
		}

		/// <summary>
		/// Applies Clamp only in ClampOutValue mode, so in ClampInValue mode only the input gets
		/// clamped.
		/// </summary>
		private float ClampOut( float val ){
			if( this.clamp != MATHMANIPULATORCLAMP.ClampOutValue ) return val;
			return Clamp( val );
		}

		private Vector3 ClampOut( Vector3 val ){
			if( this.clamp != MATHMANIPULATORCLAMP.ClampOutValue ) return val;
			return Clamp( val );
		}

		/// <summary>
		/// value3Position is left at its default, so Update must run on the clone before
		/// EvaluatePosition gives matching results.
		/// </summary>
		public MathManipulatorProperty Clone(){
			var clone = new MathManipulatorProperty();

			clone.type = this.type;
			clone.property = this.property;
			clone.clamp = this.clamp;
			clone.clampFloor = this.clampFloor;
			clone.clampCeil = this.clampCeil;
			clone.value = this.value;
			clone.value3 = this.value3;
			clone.rate = this.rate;
			clone.rate3 = this.rate3;

			return clone;
		}

	}

}
