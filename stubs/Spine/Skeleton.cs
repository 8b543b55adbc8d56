// Stand-in for the Spine runtime's Skeleton (namespace Spine): holds the skeleton's colour alpha that DOTweenUtil fades.
namespace Spine
{
	public class Skeleton
	{
		public float a { get; set; } = 1f;
	}
}
