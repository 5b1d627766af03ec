/*
 * Draws a single-line or masked text input at its layout rect shifted by the parent offset, and
 * raises InputDelegate with the new text on each draw where the user changed it.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	[AddComponentMenu("")]
	public class GUITextField : AGUIComponent
	{
		[SerializeField]
		private bool displayAsPassword = false;

		/// <summary>
		/// Screen position from the last plain-text draw; the password branch leaves these
		/// unchanged.
		/// </summary>
		public float screenX = 0.0f;
		public float screenY = 0.0f;
		
		public string Text{get{return text;}set{text = value;}}
		
		public int MaxChars{get{return maxChars;}set{maxChars = value;}}
		
		public event Delegates.StringDelegate InputDelegate;
		
		/// <summary>
		/// The setter is private, so the mode comes only from the serialized field.
		/// </summary>
		public bool DisplayAsPassword{get{return displayAsPassword;}private set{displayAsPassword = value;}}
		
		public override GUIStyle DefaultStyle
		{
			get { return Skin.textField; }
		}

		[SerializeField]
		private int maxChars = -1;
		[SerializeField]
		private string text = "";

		
		public override void Draw(Vector2 cumulativeOffset)
		{
			if(!DisplayAsPassword)
			{
				Rect box = GetComponentSize();
				box.x += cumulativeOffset.x;
				box.y += cumulativeOffset.y;
				
				screenX = box.x;
				screenY = box.y;
				
				// MaxChars of zero or below is passed as -1, e.g. 0 or -5 both pass -1, while 12
				// passes 12.
				string returnText = GUI.TextField(box, Text, (MaxChars > 0 ? MaxChars : -1), Style);
				
				if(!returnText.Equals(Text))
				{
					Text = returnText;
					if(InputDelegate != null)
						InputDelegate(this, Text);
				}
			}
			else
			{
				Rect box = GetComponentSize();
				box.x += cumulativeOffset.x;
				box.y += cumulativeOffset.y;
				
				string returnText = GUI.PasswordField(box, Text, '*', (MaxChars > 0 ? MaxChars : -1), Style);
				
				if(!returnText.Equals(Text))
				{
					Text = returnText;
					if(InputDelegate != null)
						InputDelegate(this, Text);
				}
			}
		}
	}
}
