// Stand-in for Unity's UI InputField: holds the typed text (shown in its Text) and is focused while the event system selects it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		string m_Text = "";

		public Text textComponent;

		public string text
		{
			get { return m_Text; }
			set
			{
				m_Text = value ?? "";
				if (textComponent != null)
					textComponent.text = m_Text;
			}
		}

		public bool isFocused
		{
			get { return EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject; }
		}
	}
}
