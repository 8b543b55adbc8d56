// Stand-in for the Colorful FX image effect FastVignette: a component the game turns on and off; nothing is drawn.
using UnityEngine;

namespace Colorful
{
	public class FastVignette : MonoBehaviour
	{
	}
}
