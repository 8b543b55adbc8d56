// Stand-in for I2 Localization's ResourceManager component, which the game adds to its managers; it holds no assets here.
using UnityEngine;

namespace I2.Loc
{
	public class ResourceManager : MonoBehaviour
	{
	}
}
