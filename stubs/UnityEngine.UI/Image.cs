// Stand-in for Unity's UI Image: holds its sprite and settings; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }

		public bool preserveAspect { get; set; }
	}
}
