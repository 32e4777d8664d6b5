/*
 * Scrolls this object vertically by mouse or touch drag, then lets it coast after release. Update
 * latches a press so FixedUpdate does not miss it. FixedUpdate records the drag origin on the
 * press step. On later steps it moves by the viewport offset times a speed that shrinks by a tenth
 * each step after release.
 */
using UnityEngine;

public class DragHandler : MonoBehaviour{
	public int id;
	public float startY = 1000.0f;
	public float dragSpeed = 2.0f;
	public float elasticSpeed = 0.2f;
	public bool cameraDragging = true;
	public float outerTop = -10;
	public float outerBottom = 10;
	
	private Vector3 _dragOrigin;
	private bool _pressed;
	public double isHold;
	private float movementSpeed;
	public bool isDrag;
	public Vector3 pos;
	public Vector3 move;
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			_pressed = true;
		}
	}
	
	void FixedUpdate () {
		
		// Consume the latched press so it counts for one fixed step only.
		bool pressed = _pressed;
		_pressed = false;
		
		if(Input.GetMouseButton(0)){
			isHold += Time.deltaTime * 1;
			cameraDragging = CanDrag();
		}
		
		//drag a page
		if(cameraDragging){
			if(pressed){
				isHold = 0.0f;
				_dragOrigin = Input.mousePosition;
				movementSpeed = dragSpeed;
				
				isDrag = true;
			} else {
				// The offset is measured from the press point, not the previous frame, so dragging
				// farther moves faster.
				pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - _dragOrigin);
				move = new Vector3(0, - (pos.y * movementSpeed), 0);
				
				if (!Input.GetMouseButton(0)){
					// Example: a speed of 2.0 becomes 1.8, then 1.62.
					movementSpeed = movementSpeed - (movementSpeed / 10) ;
					isDrag = false;
				}
				//elastic top or bottom
				if (movementSpeed > 0){
					if (move.y > 0){
						// Upward moves happen only below startY + outerTop, and downward moves
						// only above startY + outerBottom.
						if (transform.position.y < startY + outerTop){
							transform.Translate(move ,Space.World);
						}
					} else {
						if (transform.position.y > startY + outerBottom){
							transform.Translate(move ,Space.World);
						}
					}
				}
			}
		}
	}
	
	bool CanDrag(){
		switch (id) {
		case 0:
			return TowerViewHandler.instance.CanDrag();
		}
		// Any id other than 0 turns dragging off.
		return false;
	}
	
}
