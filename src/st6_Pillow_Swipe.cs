/*
 * Detects a rightward drag on this collider: once the pointer is at least 1.5 world units right of
 * where the press began, it sends PillowChange to the GameManager object, and send then stays
 * false so this happens once.
 */
using UnityEngine;

public class st6_Pillow_Swipe : MonoBehaviour {
	
	private bool send = true;

	private float firstpos;
	private float secondspos;
	private bool tap;
	
	void OnMouseDown () {
		tap = true;
		firstpos = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
	}
	
	void OnMouseUp ()
	{
		tap = false;
		firstpos = 0;
		secondspos = 0;
	}
	
	void OnMouseDrag () {
		if(tap && send){
			secondspos = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			if(secondspos - firstpos >= 1.5){
				GameObject.Find ("GameManager").SendMessage("PillowChange");
				send = false;
			}
		}
	}
}
