/*
 * Drives a horizontal carousel. Each frame it wraps far-off boxes to the other end, finds the box
 * nearest the center, and, when no drag is active, eases the panel so that box sits centered. When
 * the nearest box changes, that box is enlarged and its index goes to the car or buddy detail view
 * chosen by scrollId.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScrollSnapRect : MonoBehaviour {

	public int scrollId;

	public RectTransform panel;
	public RectTransform center;

	public int buttonLength;
	public int startButton;
	public int currentIndex;

	float[] _distance;
	float[] _distReposition;

	 bool _isDragging = false;

	int _buttonDistance;

	int _minButtonNum;

	public List<ScrollSnapBoxData> boxes = new List<ScrollSnapBoxData>();

	public float lerpSpeed = 5f;
	public float boxSpace = 30f;

	void Awake(){
		buttonLength = boxes.Count;
		_distance = new float [buttonLength];
		_distReposition = new float[buttonLength];

		// Spacing is taken from the first two boxes, so at least two are needed.
		_buttonDistance = (int)Mathf.Abs(boxes[1].rectTransform.anchoredPosition.x - boxes[0].rectTransform.anchoredPosition.x);

		// For example, startButton 3 with boxSpace 30 puts the panel at x = -60.
		panel.anchoredPosition = new Vector2((startButton-1)*-boxSpace, 0);
	}

	void Update () {
		for (int i = 0; i < boxes.Count; i++) {
			_distReposition[i] = center.position.x - boxes[i].rectTransform.position.x;

			_distance[i] = Mathf.Abs(_distReposition[i]);

			// A box more than 1000 units from the center jumps by the whole row length, for
			// example 5 boxes spaced 200 apart jump 1000.
			if(_distReposition[i] >1000){
				float _posX = boxes[i].rectTransform.anchoredPosition.x;
				float _posY = boxes[i].rectTransform.anchoredPosition.y;
				Vector2 _newPos = new Vector2(_posX + (buttonLength*_buttonDistance), _posY);
				boxes[i].rectTransform.anchoredPosition = _newPos;
			}
			
			
			if(_distReposition[i] < -1000){
				float _posX = boxes[i].rectTransform.anchoredPosition.x;
				float _posY = boxes[i].rectTransform.anchoredPosition.y;
				Vector2 _newPos = new Vector2(_posX - (buttonLength*_buttonDistance), _posY);
				boxes[i].rectTransform.anchoredPosition = _newPos;
			}
			
		}
		ObscuredFloat _minDistance = Mathf.Min(_distance);
		for (int i = 0; i < boxes.Count; i++) {
			// On a tie the last matching index wins.
			if(_minDistance == _distance[i] ){
				_minButtonNum = i;
			}
		}

		// While dragging, the nearest box is still tracked, but currentIndex and the detail view
		// wait until release.
		if(!_isDragging){
			LerpToCurrentTarget(-boxes[_minButtonNum].rectTransform.anchoredPosition.x);
		}
	}
	
	void LerpToCurrentTarget(float position){
		// With lerpSpeed 5 and a 0.02 s frame, the panel covers 10% of the remaining gap each
		// frame, and within 3 units it snaps exactly into place.
		float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * lerpSpeed);
		if (Mathf.Abs(position - newX) < 3) {
			newX = position;
		}
		Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);
		panel.anchoredPosition = newPosition;

		if(_minButtonNum != currentIndex){
			currentIndex = _minButtonNum;
			for (int i = 0; i < boxes.Count; i++) {
				if(i == currentIndex){
					boxes[i].rotatePoint.localScale = Vector3.one * 1.2f;
				}
				else{
					boxes[i].rotatePoint.localScale = Vector3.one;
				}
			}
			// Other scrollId values only change the scaling.
			switch(scrollId){
			case 0:
				CarViewHandler.instance.detailData.SetDetailInfo(currentIndex);
				break;
			case 1:
				BuddyViewHandler.instance.SetDetailInfo(currentIndex);
				break;
			}
		}
	}

	public void StartDrag (){
		_isDragging = true;
	}
	public void EndDrag (){
		_isDragging = false;
	}
}
