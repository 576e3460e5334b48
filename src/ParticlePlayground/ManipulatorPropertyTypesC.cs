using System;
using UnityEngine;

namespace ParticlePlayground
{
	#region Enumerations 

	/// <summary>
	/// Manipulator property type C.
	/// </summary>
	public enum MANIPULATORPROPERTYTYPEC { None=0, Color=1, Velocity=2, AdditiveVelocity=3, Size=4, Target=5, Death=6, Attractor=7, Gravitational=8, Repellent=9, LifetimeColor=10, Vortex=11, MeshTarget=12, SkinnedMeshTarget=13, Turbulence=14, StateTarget=15, SplineTarget=16, Math=17 };
	
	/// <summary>
	/// Manipulator shape C.
	/// </summary>
	public enum MANIPULATORSHAPEC { Sphere=0, Box=1 };
	
	/// <summary>
	/// Manipulator type C.
	/// </summary>
	public enum MANIPULATORTYPEC { None=0, Attractor=1, AttractorGravitational=2, Repellent=3, Property=4, Combined=5, Vortex=6 };
			
	/// <summary>
	/// Mask sorting C.
	/// </summary>
	public enum MASKSORTINGC { Linear=0, Reversed=1, Scrambled=2 };
			
	/// <summary>
	/// Math manipulator clamp.
	/// </summary>
	public enum MATHMANIPULATORCLAMP { None=0, ClampInValue=1, ClampOutValue=2 };

	/// <summary>
	/// Math manipulator property.
	/// </summary>
	public enum MATHMANIPULATORPROPERTY { Size=0, Rotation=1, Velocity=2, Position=3 };

	/// <summary>
	/// Math manipulator type.
	/// </summary>
	public enum MATHMANIPULATORTYPE { Sin=0, Cos=1, Lerp=2, Add=3, Subtract=4 };
	
	/// <summary>
	/// Method to calculate a random value between two vectors.
	/// </summary>
	public enum MINMAXVECTOR3METHOD { Rectangular=0, RectangularLinear=1, Spherical=2, SphericalLinear=3 };

	/// <summary>
	/// Origin method for nearest neighbor.
	/// </summary>
	public enum NEARESTNEIGHBORORIGINMETHOD { SourcePoint=0, Vector3=1, Transform=2 };

	/// <summary>
	/// Actions to take when complete.
	/// </summary>
	public enum ONDONE { Inactivate=0, Destroy=1 };
	
	/// <summary>
	/// In what space particles should be calculated in when they breach bounds
	/// </summary>
	public enum OVERFLOWMODEC { SourceTransform, World, SourcePoint };
	
	/// <summary>
	/// Pixel mode when getting pixels for Paint.
	/// </summary>
	public enum PIXELMODEC { Bilinear, Pixel32 };
	
	/// <summary>
	/// Particle sorting C.
	/// </summary>
	public enum SORTINGC { Scrambled=0, ScrambledLinear=1, Burst=2, Linear=3, Reversed=4, NearestNeighbor=5, NearestNeighborReversed=6, Custom=7 };

	/// <summary>
	/// Source type C.
	/// </summary>
	public enum SOURCEC { State, Transform, WorldObject, SkinnedWorldObject, Script, Paint, Projection, Spline };
			
	/// <summary>
	/// Which method to use when using Spline Target Manipulator.
	/// </summary>
	public enum SPLINETARGETMETHOD { SplineTime=0, ParticleTime=1 };

	/// <summary>
	/// Target sorting C.
	/// </summary>
	public enum TARGETSORTINGC { Scrambled=0, Linear=1, Reversed=2 };
	
	/// <summary>
	/// Transition type when cycling
	/// </summary>
	public enum TRANSITIONTYPEC { Linear, EaseIn, EaseOut };
		
	/// <summary>
	/// Turbulence type
	/// </summary>
	public enum TURBULENCETYPE { None, Simplex, Perlin };

	/// <summary>
	/// Thread method.
	/// </summary>
	public enum ThreadMethod { NoThreads=0,		// Dont use threads
							   OnePerSystem=1,	// Use one thread for each system
							   OneForAll=2,		// Use one single thread for all systems
							   Automatic=3		// Automatically switch between the above
							 };

	/// <summary>
	/// Thread method per component.
	/// </summary>
	public enum ThreadMethodComponent { InsideParticleCalculation=0,
										OnePerSystem=1,					// Use one thread for each system
										OneForAll=2						// Use one single thread for all systems
									  };

	/// <summary>
	/// Local thread method per system.
	/// </summary>
	public enum ThreadMethodLocal { Inherit=0,
									NoThreads=1,		// Dont use threads
									OnePerSystem=2,		// Use one thread for each system
									OneForAll=3			// Use one single thread for all systems
								  };

	/// <summary>
	/// Particle tracking method.
	/// </summary>
	public enum TrackingMethod { ManipulatorId=0, ParticleId=1 };

	/// <summary>
	/// Property type value.
	/// </summary>
	public enum VALUEMETHOD { Constant=0, RandomBetweenTwoValues=1 };
		
	/// <summary>
	/// Velocity bending type.
	/// </summary>
	public enum VELOCITYBENDINGTYPEC { SourcePosition, ParticleDeltaPosition };

	#endregion
	
	#region Delegates 

	/// <summary>
	/// Method called with a particle event.
	/// </summary>
	
	#endregion 
}
