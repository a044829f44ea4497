/*
 * A touch button. The engine sends OnMouseDown and OnMouseUp when the button's object is pressed
 * and released; each raises its event with the button's own GameObject, so one handler can serve
 * several buttons and read their Tagging.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour
{
	public delegate void ClickEvent(GameObject sender);

	public event ClickEvent TouchDown_Click_Event;
	public event ClickEvent TouchUp_Click_Event;

	// A number the listeners read, such as a level button's zero-based index.
	public int Tagging;

	void OnMouseDown()
	{
		if (TouchDown_Click_Event != null)
			TouchDown_Click_Event(gameObject);
	}

	void OnMouseUp()
	{
		if (TouchUp_Click_Event != null)
			TouchUp_Click_Event(gameObject);
	}
}
