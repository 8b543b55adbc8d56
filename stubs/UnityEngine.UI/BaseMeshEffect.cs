// Stand-in for Unity's UI mesh effects (BaseMeshEffect, VertexHelper): an effect edits the vertex stream of its Graphic.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
		public Graphic graphic
		{
			get { return GetComponent<Graphic>(); }
		}

		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class VertexHelper
	{
		readonly List<UIVertex> stream = new List<UIVertex>();

		public void GetUIVertexStream(List<UIVertex> output)
		{
			output.Clear();
			output.AddRange(stream);
		}

		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			stream.AddRange(verts);
		}

		public void Clear()
		{
			stream.Clear();
		}
	}
}
