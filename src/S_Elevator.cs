/*
 * Moves a platform between the Transform waypoints in elevatorPoint, one leg per MoveElevator
 * call, stepping by moveSpeed each frame in Update and snapping to the point on arrival. With
 * exactly two points it toggles back and forth along one direction set in Start. With more points
 * it either loops or ping-pongs, and ResetElevator recomputes the direction and the SliderJoint2D
 * angle after each arrival. Bodies that collide with it, except those tagged Ground, are parented
 * to it so they ride along.
 */
using UnityEngine;

public class S_Elevator : MonoBehaviour {
	public float speed = 1;
	public bool isElevatorRotate = true;
	private bool isElevatorMoving = false;
	public int elevatorPosition = 0;
	private int elevatorPointAmount;
	private Vector3 speedVector = Vector3.zero;
	/// <summary>
	/// A per-frame step, not scaled by Time.deltaTime: the unit speedVector times speed, with a
	/// sign.
	/// </summary>
	private Vector3 moveSpeed = Vector3.zero;
	public Transform[] elevatorPoint = new Transform[2];
	private SliderJoint2D elevatorJoint;
	private ParticleEmitter[] particles;
	public bool isElevatorReverse = false;
	
	// Use this for initialization
	void Start () {
		elevatorJoint = gameObject.GetComponent<SliderJoint2D>();
		elevatorPointAmount = elevatorPoint.Length;
		ResetElevator();
		particles = gameObject.GetComponentsInChildren<ParticleEmitter>();
	}

	// Update is called once per frame
	void Update () {

		if(isElevatorMoving){
			// The step is cut short at the point, so a step longer than the arrival distance of
			// 0.25 can't pass it; on arrival the elevator snaps to the point.
			transform.Translate(Vector3.ClampMagnitude(moveSpeed, Vector3.Distance(transform.position,elevatorPoint[elevatorPosition].position)));
			if(Vector3.Distance(transform.position,elevatorPoint[elevatorPosition].position) <= 0.25f){
				MoveElevator(0);
				transform.position = elevatorPoint[elevatorPosition].position;
				isElevatorMoving = false;
				// Two-point elevators keep the speedVector from Start and only flip its sign, so
				// only longer routes need a new direction.
				if(elevatorPointAmount > 2){
					ResetElevator();
				}
			}
		}
	}

	void OnCollisionEnter2D(Collision2D collision){
		Transform obj = collision.gameObject.transform;
		if(obj.parent!= transform && obj.tag !="Ground" ){
			obj.transform.parent = transform;
		}
	}

	void OnCollisionExit2D(Collision2D collision){
		Transform obj = collision.gameObject.transform;
		if(obj.parent==transform ){
			obj.transform.parent = null;
		}
	}
	
	public void MoveElevator(){
		// elevatorPosition is set to the target here, before the move, and Update then heads for
		// elevatorPoint[elevatorPosition]. Two-point calls are not blocked while moving, so a
		// second call turns the platform back mid-leg.
		if(elevatorPointAmount == 2){
			if(elevatorPosition == 0){
				MoveElevator(1);
				elevatorPosition = 1;
			}else{
				MoveElevator(-1);
				elevatorPosition = 0;
			}
		}else if(isElevatorMoving == false){
			if(isElevatorRotate == false){
				// In ping-pong mode both directions pass +1, because ResetElevator already aims
				// speedVector at the previous point when isElevatorReverse is set. With 4 points
				// the order is 1, 2, 3, 2, 1, 0, 1.
				if(isElevatorReverse == false){
					MoveElevator(1);
					elevatorPosition +=1;
					if(elevatorPosition == elevatorPointAmount -1){
						isElevatorReverse = true;
					}
				}else{
					MoveElevator(1);
					elevatorPosition -=1;
					if(elevatorPosition == 0){
						isElevatorReverse = false;
					}
				}
			}else{
				MoveElevator(1);
				elevatorPosition +=1;
				if(elevatorPosition == elevatorPointAmount ){
					elevatorPosition = 0;
				}
			}
		}
		isElevatorMoving = true;
	}

	private void MoveElevator(int direction){
		switch(direction)
		{
			case 0:
			rigidbody2D.velocity = Vector3.zero;
			rigidbody2D.isKinematic = true;
			rigidbody2D.gravityScale = 0;
			TurnOffParticle();
				break;
			case 1:
				moveSpeed = speedVector * speed;
				TurnOnParticle();
				break;
			case -1:
				moveSpeed = speedVector * -speed;
				TurnOnParticle();
				break;
		}
	}

	private void ResetElevator(){
		float x = 0;
		float y = 0;
		float speedAngle = 0;
			// Anchors the joint at the current point's offset from point 0, so the slider is
			// measured from the first waypoint.
			elevatorJoint.connectedAnchor = new Vector2(elevatorPoint[elevatorPosition].position.x
			                                            -elevatorPoint[0].position.x,elevatorPoint[elevatorPosition].position.y -elevatorPoint[0].position.y);
		if(isElevatorRotate == true){
			if( elevatorPosition + 1 != elevatorPointAmount){
				x = elevatorPoint[elevatorPosition + 1].position.x - elevatorPoint[elevatorPosition].position.x;
				y = elevatorPoint[elevatorPosition + 1].position.y - elevatorPoint[elevatorPosition].position.y;
			}else{
				x = elevatorPoint[0].position.x - elevatorPoint[elevatorPosition].position.x;
				y = elevatorPoint[0].position.y - elevatorPoint[elevatorPosition].position.y;
			}
		}else if(isElevatorReverse == false){
			if( elevatorPosition + 1 != elevatorPointAmount){
				x = elevatorPoint[elevatorPosition + 1].position.x - elevatorPoint[elevatorPosition].position.x;
				y = elevatorPoint[elevatorPosition + 1].position.y - elevatorPoint[elevatorPosition].position.y;
			}else{
				isElevatorReverse = true;
			}
		}else{
			if( elevatorPosition != 0){
				x = elevatorPoint[elevatorPosition - 1].position.x - elevatorPoint[elevatorPosition].position.x;
				y = elevatorPoint[elevatorPosition - 1].position.y - elevatorPoint[elevatorPosition].position.y;
			}else{
				isElevatorReverse = false;
			}
		}



		// Angles below -90 are turned by 180, which keeps the joint axis on the same line.
		// Straight down (0,-1) gives -90 and a joint angle of 0; (-1,-0.1) gives about -174, then
		// 6, then 96.
		speedAngle = Mathf.Atan2(y,x)*Mathf.Rad2Deg;
		if(speedAngle < -90){
			speedAngle +=180;
		}
		elevatorJoint.angle = 90 + speedAngle;
		speedVector = new Vector3(x,y,0).normalized;
	}

	private	void TurnOnParticle(){
		if(particles!=null){
		for(int i = 0;i < particles.Length;i++){
			particles[i].emit = true;
		}
		}
	}

	private void TurnOffParticle(){
		if(particles!=null){
		for(int i = 0;i < particles.Length;i++){
			particles[i].emit = false;
		}
		}
	}
}
