/*
 * Filters input for a text field: spaces and line breaks are removed, and the new text is accepted
 * only while the field's current text is no longer than limit.
 */
using UnityEngine;
using ALVITIA.Apex.ColdGUI;
public class TextElement : MonoBehaviour {

	private GUITextField textField;
	public int limit = 64; //default character limit
	private void OnEnable()
	{		
		textField =  GetComponent(typeof(GUITextField)) as GUITextField;
		textField.InputDelegate += userInput;
	}
	
	private void userInput(IGUIComponent sender, string data)
	{
		data = data.Replace(' '.ToString(),string.Empty);
		//remove enters
		data = data.Replace('\n'.ToString(),string.Empty);
		
		// The length test checks the field's existing text, before data replaces it.
		if(textField.Text.Length <= limit)
		textField.Text = data; 
	}
	
	public string text{
		get
		{
			return textField.Text;
		}
		set
		{
			textField.Text = value;
		}
	}
}
