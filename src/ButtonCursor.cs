/*
 * Shows cursorTexture while the mouse is over this object's collider, and passing null on exit
 * restores the default cursor.
 */
using UnityEngine;

public class ButtonCursor : MonoBehaviour {

	public Texture2D cursorTexture;
	public CursorMode cursorMode;
	public Vector2 hotSpot = Vector2.zero;

	void OnMouseEnter() {
		Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
	}

	void OnMouseExit() {
		Cursor.SetCursor(null, Vector2.zero, cursorMode);
	}
}
