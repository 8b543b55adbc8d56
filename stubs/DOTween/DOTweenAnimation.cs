// Stand-in for DOTween Pro's DOTweenAnimation component: an animation set up in the editor; none is set up here, so a restart has nothing to replay.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public void DORestart(bool fromHere = false)
		{
		}
	}
}
