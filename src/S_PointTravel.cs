/*
 * Moves the object around a fixed loop at 2 units a second from the origin: down to y -45.5, left
 * to x -40.6, then diagonally up-right until both x and y reach 0, where it snaps to the origin
 * and heads down again.
 */
using UnityEngine;

public class S_PointTravel : MonoBehaviour {
	private float x;
	private float y;
	private int Vertical;
	private int Horizontal;
	private float maxX;
	private float maxY;
	private float minX = -40.6f;
	private float minY = -45.5f;

	// Use this for initialization
	void Start () {
		x = 0;
		y = 0;
		Vertical = -1;
		Horizontal = 0;

		transform.position = new Vector3(x, y, 0);
	}
	
	// Update is called once per frame
	void Update () {
		y += Vertical * Time.deltaTime * 2;
		x += Horizontal * Time.deltaTime * 2;

		if (y <= minY && Horizontal == 0) {
			y = minY;
			Horizontal = -1;
			Vertical = 0;
		} else if (x <= minX && Vertical == 0) {
			x = minX;
			Horizontal = 1;
			Vertical = 1;
		} else if (y >= maxY && x >= maxX) {
			y = maxY;
			x = maxX;
			Horizontal = 0;
			Vertical = -1;
		}

		transform.position = new Vector3(x, y, 0);
	}
}
