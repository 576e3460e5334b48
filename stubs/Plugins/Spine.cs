// Stands in for the parts of the Spine runtime (skeletal animation) that its files in src/Spine name but do not hold.
namespace Spine
{
	public class AtlasPage { }
	public class Skeleton { }
	public class Event { }
}
