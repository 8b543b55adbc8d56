// Stand-in for Unity's UI Selectable: the base of buttons and input fields, with its interactable flag.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}
}
