/*
 * Typed message with sender, destination and payload; input messages add a controller id and
 * analog vector.
 */
using UnityEngine;

public class GameMessage{
	
	public e_messageTypes mType;
	[HideInInspector]public S_GameEntity sender;
	public S_GameEntity destination;
	public object data;
}

public class GameInputMessage : GameMessage {
	
	public int controller_id;
	public Vector2 analog = Vector2.zero;
}
