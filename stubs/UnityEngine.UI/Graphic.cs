// Stand-in for Unity's UI Graphic and MaskableGraphic: hold colour and material; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		Color m_Color = Color.white;
		Material m_Material;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material material
		{
			get { return m_Material ?? (m_Material = new Material(Shader.Find("UI/Default"))); }
			set { m_Material = value; }
		}

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}

		// No mesh is built here, so there is nothing to rebuild.
		public virtual void SetVerticesDirty() { }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
