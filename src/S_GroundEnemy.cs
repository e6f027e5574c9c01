/*
 * Adds ground detection to S_Enemy: each frame after the base update, grounded records whether a
 * 0.1-radius circle at the GroundCheck child overlaps any whatIsGround layer.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine;

public class S_GroundEnemy : S_Enemy {

	public bool grounded; //für die Umgebungscollider

	public Transform groundCheck;
	public LayerMask whatIsGround;

	protected float groundRadius = 0.1f;

	public bool isJump;

	#region mono functions

	protected override void Start()
	{
		base.Start ();
		// If that child is missing, groundCheck stays null and grounded keeps its last value.
		groundCheck = gameObject.transform.Find ("GroundCheck");
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();


		if (groundCheck != null) {
			grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);
		}
	}
	#endregion
}
