// Stand-in for MoreMountains' MMDebug (MoreMountains.Tools): its ray cast, handed on to Physics2D; no gizmo is drawn.
using UnityEngine;

namespace MoreMountains.Tools
{
	public static class MMDebug
	{
		public static RaycastHit2D RayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, Color color, bool drawGizmo = false)
		{
			return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
		}
	}
}
