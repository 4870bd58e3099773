using UnityEngine;
using UnityEngine.UI;
// GUI will be divide in two type
// basic - widget which will move or not move (e.g. button tiles)
// complex - window which has other widgets in inself (e.g. space for find position of window and reference to it)
// this script is: complex widget

public class map00_wnd_drag : MonoBehaviour {
	
	private float x; //drag mouse x position
	private float y; //drag mouse y position
	public RectTransform trn; //pointer to window object
	bool drag;

	void Start () {
	
	}
	
	void Update () {
		if (drag) {
			// The window keeps the cursor offset taken in startDrag. z is forced to 0.
			trn.position = new Vector3 (Input.mousePosition.x - x, Input.mousePosition.y - y, 0);
		}
	}

	//on start drag
	public void startDrag () {
		drag=true;
		// The offset stops the window jumping under the cursor, e.g. a press at (300,200) on a
		// window at (250,180) keeps (50,20).
		x = Input.mousePosition.x - trn.position.x;
		y = Input.mousePosition.y - trn.position.y;
	}
	
	//on stop drag
	public void stopDrag () {
		drag = false;
	}
}
