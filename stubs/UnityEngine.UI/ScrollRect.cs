// Stand-in for Unity's UI ScrollRect: holds the content it scrolls; nothing scrolls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
	}
}
