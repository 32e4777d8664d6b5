/*
 * Walks an attached character model back and forth along local x between -30 and 40 at 10 units
 * per second, turning it to face the way it moves. SetTarget attaches the model, picks a random
 * start and direction, and Update does nothing while target is null.
 */
using UnityEngine;

public class TowerViewCharacterMoveNodeController : MonoBehaviour
{
		public AnimatorHandler Character;
		public int currentBuddyId = -1;
		public Transform target;
		float _speed = 10f;
		bool isLeft = true;
		float _maxLeft = -30f;
		float _maxRight = 40f;
		float _leftAngle = 270f;
		float _rightAngle = 90f;

		void OnEnable ()
		{
				if (Character) {
						Character.CrossFade ("walk");
				}
		}

		public void RefreshNodePosition ()
		{
				// Only the position is randomised here; the current walking direction is kept.
				transform.localPosition = new Vector3 (Random.Range (_maxLeft, _maxRight), 0f, 0f);
				if (Character) {
						Character.Play ("walk");
				}
		}

		void Update ()
		{
				if (target != null) {
						// On reaching a bound, that frame only flips direction without moving,
						// e.g. at x of -30 or less isLeft becomes false and the next frame starts
						// moving right.
						if (isLeft) {
								if (transform.localPosition.x > _maxLeft) {
										transform.localPosition += _speed * Vector3.left * Time.deltaTime;
										transform.localEulerAngles = new Vector3 (0f, _leftAngle, 0f);
								} else {
										isLeft = !isLeft;
								}
						} else {
								if (transform.localPosition.x < _maxRight) {
										transform.localPosition += _speed * Vector3.right * Time.deltaTime;
										transform.localEulerAngles = new Vector3 (0f, _rightAngle, 0f);
								} else {
										isLeft = !isLeft;
								}
						}
				}
		}

		public void SetTarget (Transform in_target)
		{
				// The target must carry an AnimatorHandler, since Play is called on it at once.
				Character = in_target.GetComponent<AnimatorHandler> ();
				Character.Play ("walk");
				target = in_target;
				// The model is reset to unit scale and to the node's origin so it moves with this
				// node.
				target.transform.localScale = Vector3.one;
				target.transform.localPosition = Vector3.zero;
				transform.localPosition = new Vector3 (Random.Range (_maxLeft, _maxRight), 0f, 0f);
				// The integer overload excludes the upper bound, so ran is 0 or 1 and each
				// starting direction is equally likely.
				int ran = Random.Range (0, 2);
				switch (ran) {
				case 0:
						isLeft = true;
						break;
				case 1:
						isLeft = false;
						break;
				}
		}
}
