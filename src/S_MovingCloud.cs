/*
 * Moves along one axis toward the next path point and then jumps back to repeat, since this
 * override never changes currentPoint.
 */
using UnityEngine;

public class S_MovingCloud : S_MovingObject {
	public bool isHorizontal = true;
	
	protected override void Start () {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
	}
	
	protected override void GetSpeed() {
		// moveDirection is still zero on the call from Start, so the first call only sets a
		// direction without snapping.
		if (moveDirection != Vector3.zero) {
			if (isHorizontal) {
				transform.position = new Vector3(movingPoints[currentPoint].position.x, transform.position.y, transform.position.z);
			} else {
				transform.position = new Vector3(transform.position.x, movingPoints[currentPoint].position.y, transform.position.z);
			}
		}
		
		if (currentPoint + 1 != pointAmount) {
			moveDirection = (movingPoints[currentPoint + 1].position - movingPoints[currentPoint].position).normalized;
		} else {
			moveDirection = (movingPoints[currentPoint - 1].position - movingPoints[currentPoint].position).normalized;
		}
	}
	
	protected override bool ReachPoint() {
		if (isHorizontal) {
			if (currentPoint + 1 != pointAmount) {
				// Arrival compares only the moving axis, within 0.1 horizontally or 0.2
				// vertically; e.g. points at x 0 and 20 send the cloud right until x is within 0.1
				// of 20, then snap it back to 0.
				if (Mathf.Abs(movingPoints[currentPoint + 1].position.x - transform.position.x) <= 0.1f) {
					return true;
				} else {
					return false;
				}
			} else {
				if (Mathf.Abs(movingPoints[currentPoint - 1].position.x - transform.position.x) <= 0.1f) {
					return true;
				} else {
					return false;
				}
			}
		} else {
			if (currentPoint + 1 != pointAmount) {
				if (Mathf.Abs(movingPoints[currentPoint + 1].position.y - transform.position.y) <= 0.2f) {
					return true;
				} else {
					return false;
				}
			} else {
				if (Mathf.Abs(movingPoints[currentPoint - 1].position.y - transform.position.y) <= 0.2f) {
					return true;
				} else {
					return false;
				}
			}
		}
	}
}
