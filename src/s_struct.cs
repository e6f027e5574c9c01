/*
 * Defines shared enum codes and plain value structs; the structs have only public fields, so
 * assignment copies them and a default instance holds zeros, zero-valued enums and null
 * references.
 */
using UnityEngine;

public enum e_attackTypes {
	NONE,
	FIRE,
	ICE
};
public enum e_buildingType{
	BUILD,
	DESTRUCT,
	FLIP,
	MAP
};
public enum e_damageEffectTypes{
	NONE,
	DAMAGE_DIRECT,
	DAMAGE_KNOCKBACK,
	DAMAGE_SLOW,
	DAMAGE_EXPLOSIVE,
	DAMAGE_ALL
};
public enum e_cameraAnchorTypes{
	UPPER_LEFT,
	UPPER_CENTER,
	UPPER_RIGHT,
	MIDDLE_LEFT,
	MIDDLE_CENTER,
	MIDDLE_RIGHT,
	LOWER_LEFT,
	LOWER_CENTER,
	LOWER_RIGHT
};
public enum e_dialogTypes{
	Hero,
	TUTOR_IMAGE,
	INSTRUCT_TEXT,
	INSTRUCT_IMAGE
};
/// <summary>
/// MENU starts at 1, so an unset e_gameStatus field reads 0, which names no member; IN_GAME is 2.
/// </summary>
public enum e_gameStatus{
	MENU = 1,
	IN_GAME
};

/// <summary>
/// BART is 0 and SK is 3, while NONE sits at -99; a zero-initialized field therefore reads as BART,
/// not NONE.
/// </summary>
public enum e_heroTypes{
	NONE = -99,
	BART = 0,
	CLU,
	ZULA,
	SK
};

/// <summary>
/// Numbered from 1 like e_gameStatus: START_MENU is 1 and SETTING_MENU is 6.
/// </summary>
public enum e_menuStatus{
	START_MENU = 1,
	END_MENU,
	PAUSE_MENU,
	CONFIRM_MENU,
	CREDIT_MENU,
	SETTING_MENU
};

public enum e_messageTypes{
	GAME_CLEAR,
	GAME_BASEDESTROIED,
	GAME_BARTDIE,
	GAME_CLUDIE,
	INPUT_START,
	INPUT_AXIS,
	INPUT_A_PRESS,
	INPUT_A_DOWN,
	INPUT_A_UP,
	INPUT_B_DOWN,
	INPUT_X_DOWN,
	INPUT_X_PRESS,
	INPUT_X_UP,
	INPUT_Y_DOWN,
	INPUT_RB_DOWN,
	INPUT_LB_DOWN,
	INPUT_RT_DOWN,
	INPUT_LT_DOWN,
	AXIS_UP ,
	AXIS_DOWN ,
	AXIS_LEFT ,
	AXIS_RIGHT,
	LEVEL_HEROINFO,
	HERO_INDIALOG,
	HERO_OUTDIALOG,
	HERO_GETDAMAGE,
	HERO_CAMERAFOCUS,
	HERO_VISIBLE,
	HERO_INVISIBLE,
	DIALOG_CONTINUE,
	ENEMY_TARGETIN,
	ENEMY_TARGETOUT,
	ENEMY_TARGETSTAY,
	ENEMY_DISARM,
	ENEMY_HITOBJECT,
	ENEMY_JUMP,
	ENEMY_SPAWN_SPIDER,
	BUILDING_FLIP,
	BUILDING_USE
};
/// <summary>
/// MOVING is 1 and ITEM_CONTROL is 8, so 0 matches no status.
/// </summary>
public enum e_playerStatus{
	MOVING = 1,
	ACTION,
	ITEM_MENU,
	ITEM_MOVE,
	IN_DIALOG,
	GET_HIT,
	ITEM_BUILDING,
	ITEM_CONTROL
};
public enum e_resourceTypes{
	RESOURCE_DEFENSE,
	RESOURCE_OFFENSE
};
public enum e_spriteRenderLayer{
	DEFAULT,
	BACKGROUND,
	FOREGROUND
};

/// <summary>
/// Copying an s_Impact copies its numbers, but hitCollider still points to the same Collider.
/// </summary>
public struct s_Impact{
	public bool instantDeath;
	public e_damageEffectTypes damageType;
	public float damage;
	public float effectDuration;
	public Collider hitCollider;
	public int impactID;
	public Vector2 force;
};

public struct s_dialogSet{
	public string dialogText;
	public e_dialogTypes dialogType;
	public string cameraPoi;
	public e_heroTypes hero;
	public int actionNum;
	public int facingDirection;
	/// <summary>
	/// A value type stored here is boxed and must be unboxed by casting to its exact type.
	/// </summary>
	public object data;
};

public struct s_heroMenuSet{
	public GameObject item;
	public Transform itemDetail;
	public Transform itemSmallGUI;
	public Transform itemNormalGUI;
	public e_resourceTypes itemCostType;
	public int itemCostAmount;
	public int itemNum;
};

public struct s_leaderboardData{
	public string name;
	public float score;
}

public struct s_metric{
	public int manaCollect;
	public int manaSpend;
	public int manaLeft;
	public int bloomCollect;
	public int bloomSpend;
	public int bloomLeft;
	public int aegisCompromised;
	public int heroHealth;
}
