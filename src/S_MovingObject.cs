/*
 * Moves an object along movingPoints, where currentPoint is the index being headed for; Update
 * steps along moveDirection and GetSpeed picks the next leg on arrival.
 */
using UnityEngine;

public class S_MovingObject : MonoBehaviour {
	public int currentPoint;
	public Transform[] movingPoints = new Transform[2];
	public float movingSpeed = 1;
	public bool isRotate = true;
	
	protected bool isRevert = false;
	protected int pointAmount;
	protected Vector3 moveDirection = Vector3.zero;

	protected virtual void Start () {
		pointAmount = movingPoints.Length;
		GetSpeed();
	}
	
	protected virtual void Update() {
		// The step is movingSpeed times timeScale per frame, not per second, so with speed 1 it
		// moves one unit a frame and halts when timeScale is 0.
		transform.Translate(moveDirection * movingSpeed * Time.timeScale);
		if (ReachPoint()) {
			GetSpeed();
		}
	}
	
	protected virtual void GetSpeed() {
		if (currentPoint == 0) {
			isRevert = false;
		}
		// E.g. three points without isRotate visit 0, 1, 2, 1, 0, 1 and so on; isRevert keeps it
		// heading back until point 0 clears it.
		if (currentPoint + 1 != pointAmount && !isRevert) {
			moveDirection = (movingPoints[currentPoint + 1].position - movingPoints[currentPoint].position).normalized;
			currentPoint ++;
		} else {
			// With isRotate the path loops back to point 0, otherwise it steps back one point at a
			// time until point 0.
			if (isRotate) {
				moveDirection = (movingPoints[0].position - movingPoints[currentPoint].position).normalized;
				currentPoint = 0;
			} else {
				moveDirection = (movingPoints[currentPoint - 1].position - movingPoints[currentPoint].position).normalized;
				isRevert = true;

				currentPoint --;
			}
		}
	}
	
	protected virtual bool ReachPoint() {
		if (Vector3.Distance(transform.position, movingPoints[currentPoint].position) <= 0.25f) {
			return true;
		} else {
			return false;
		}
	}
}
