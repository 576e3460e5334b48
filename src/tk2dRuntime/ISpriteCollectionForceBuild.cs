using UnityEngine;

namespace tk2dRuntime
{
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Return true if the ISpriteCollectionForceBuild uses the specified spriteCollection.
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		
		/// <summary>
		/// Execute forced build. 
		/// </summary>
		void ForceBuild();
	}
}
