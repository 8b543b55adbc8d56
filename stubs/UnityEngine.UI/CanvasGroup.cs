// Stand-in for Unity's CanvasGroup (namespace UnityEngine): holds the group's alpha and input flags; nothing is drawn.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}
