/*
 * Describes one particle event: its type, broadcast mode, target system, interval, and the
 * position, velocity and color settings it uses. It also carries the C# event that listeners
 * subscribe to. Initialize caches whether the target is usable and whether any listener is
 * attached, and SendParticleEvent relies on that cached flag. UpdateTime turns the shared global
 * delta time into periodic triggers.
 */
using System;
using UnityEngine;

namespace ParticlePlayground{
	public delegate void OnPlaygroundParticle( PlaygroundEventParticle particle );
	
	[Serializable]
	public class PlaygroundEventC{
		
		public bool enabled = true;
		public bool sendToManager;
		/// <summary>
		/// These runtime flags are not saved with the object and only change when Initialize runs.
		/// </summary>
		[NonSerialized]
		public bool initializedTarget;
		[NonSerialized]
		public bool initializedEvent;

		public PlaygroundParticlesC target;
		public EVENTBROADCASTC broadcastType;
		public EVENTTYPEC eventType;
		public EVENTINHERITANCEC eventInheritancePosition;
		public EVENTINHERITANCEC eventInheritanceVelocity;
		public EVENTINHERITANCEC eventInheritanceColor;
		public Vector3 eventPosition;
		public Vector3 eventVelocity;
		public Color32 eventColor = Color.white;
		public float eventTime = 1.0f;
		public float collisionThreshold = 10.0f;
		public float velocityMultiplier = 1.0f;
		
		private float timer = 0.0f;

		
		
		public PlaygroundEventC(){

		}
		
		public event OnPlaygroundParticle particleEvent;

		public void Initialize(){
			this.initializedTarget = ( this.target != null &&
									 ( this.target.gameObject.activeSelf &&
									 this.target.gameObject.activeInHierarchy &&
									 this.target.enabled ) );
			// A listener added after this call is not invoked until Initialize runs again.
			this.initializedEvent = ( this.particleEvent != null );
		}

		public bool UpdateTime(){
			bool sendEvent = false;
			this.timer += PlaygroundC.globalDeltaTime;
			
			// For example, with eventTime 1 and a delta of 0.4, the timer reads 0.4, 0.8 and then
			// 1.2, so the third call returns true. The timer then restarts at 0 and the 0.2
			// overshoot is dropped.
			if( this.timer >= this.eventTime ){
				sendEvent = true;
				this.timer = 0.0f;
			}
			
			return sendEvent;
		}

		public void SetTimer( float newTime ){
			this.timer = newTime;
		}

		public void SendParticleEvent( PlaygroundEventParticle eventParticle ){
			if( this.initializedEvent ) this.particleEvent( eventParticle );
		}

		public PlaygroundEventC Clone(){
			var clone = new PlaygroundEventC();
			
			clone.enabled = this.enabled;
			clone.sendToManager = this.sendToManager;
			clone.target = this.target;
			clone.eventType = this.eventType;
			clone.eventInheritancePosition = this.eventInheritancePosition;
			clone.eventInheritanceVelocity = this.eventInheritanceVelocity;
			clone.eventInheritanceColor = this.eventInheritanceColor;
			clone.eventPosition = this.eventPosition;
			clone.eventVelocity = this.eventVelocity;
			clone.eventColor = this.eventColor;
			clone.eventTime = this.eventTime;
			clone.collisionThreshold = this.collisionThreshold;
			clone.velocityMultiplier = this.velocityMultiplier;
			// The clone gets the same subscribers. Delegates are immutable, so later subscriptions
			// to either object do not reach the other. The timer and initialized flags are not
			// copied, so Initialize must run on the clone.
			clone.particleEvent = this.particleEvent;
			clone.broadcastType = this.broadcastType;

			return clone;
		}

	}

}
