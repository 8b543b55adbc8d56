// Stand-in for Unity's UI Text: holds its string, alignment and size; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public TextAnchor alignment { get; set; }

		public int fontSize { get; set; } = 14;
	}
}
