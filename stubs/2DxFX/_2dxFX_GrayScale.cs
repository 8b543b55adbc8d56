// Stand-in for the 2DxFX grey-scale sprite effect: a component the game turns on and off; nothing is drawn.
using UnityEngine;

public class _2dxFX_GrayScale : MonoBehaviour
{
}
