/*
 * Tracks hit points and a defense range for a damageable sprite and shows feedback when they
 * change. TakeDamage lowers HP, spawns a floating number and, unless an effect is running, tweens
 * the sprite toward a flash color through iTween, which passes each step to UpdateSpriteColor and
 * ends in ResetColor. While isUnderEffectDamage is set, Update hands each frame to
 * UnderAttackEffect. CheckDie removes the object once HP is zero or below.
 */
using UnityEngine;
using System.Collections;

// 會被破壞的物體
public class S_DestructableEntity : S_Destructable {
	public int curHP;
	public int maxHP = 10;
	public int unitMinDEF;
	public int unitMaxDEF;
	
	public bool isDialogTrigger;
	
	public float r_offensePercentage;
	public float r_defensePercentage;
	
	protected GameObject spawnResource;
	
	public GameObject battleTXT;               	// 戰鬥文字

	protected int dmgTaken;              		// 攻擊受到的傷害
	
	private float guiVector;             		// guiVector = GUI滑行方向

	public float changeColor_duration;  		// 顏色改變持續時間
	public Color damageColor;							// 受到傷害顏色
	
	protected bool isUnderEffectDamage;					// 正在遭受效果傷害
	protected s_AttackType receivedAttackType;			// 受到光屬為zero, 1為冰, 2為火, 3為水
	protected float effectTimer;						// 效果計時器
	protected float subeffectTimer;						// 次級效果計時器
	protected bool flashDamageColor = true;			// 是否閃爍顏色
	
	protected SpriteRenderer entitySprite;				// 自身圖片
	protected s_Impact impactDate = new s_Impact();		// 受到衝擊的資料
	
	protected override void Start() {
		base.Start();
		
		m_gameM = S_GameManager.S;
		
		// Start fills HP to maxHP, so a curHP set in the inspector is overwritten.
		curHP = maxHP;

		entitySprite = GetComponent<SpriteRenderer>();
	}
	
	protected override void Update() {
		// While an effect is running, the per-frame work goes to UnderAttackEffect, and TakeDamage
		// skips its color flash.
		if (isUnderEffectDamage) {
			UnderAttackEffect();
		}
	}
	
	// 執行受到傷害方法
	public virtual void TakeDamage(int damage) {	
		// The number shown comes from dmgTaken, not from the damage argument, so text appears only
		// if dmgTaken already holds a nonzero value when this runs.
		ShowDamageText();
		curHP -= damage;
		
		if (entitySprite != null) {
			if (!isUnderEffectDamage && flashDamageColor) {
				// An unset damageColor is (0,0,0,0), which equals Color.clear, so the flash falls
				// back to red.
				if (damageColor == Color.clear) {
					FlashColor(Color.red);
				} else {
					FlashColor(damageColor);
				}
				
			}
		}
	}
	
	// 執行恢復HP方法
	public virtual void IncreaseHealth(int increaseHp) {
		if (curHP < maxHP) {
			// Healing happens only below maxHP and is then clamped, e.g. curHP 8, maxHP 10, heal 5
			// gives 13, cut to 10, while the text still shows 5.
			curHP += increaseHp;
			IncreaseHealthText(increaseHp);
			
			if (curHP > maxHP) {
				curHP = maxHP;
			}
		}
	}
	
	// 秀出扣幾滴血的字樣
	protected void ShowDamageText() {
		if (battleTXT != null && dmgTaken != 0) {
			GameObject guiTemp = Instantiate(battleTXT, transform.position, transform.rotation) as GameObject;

			guiTemp.GetComponent<TextMesh>().text = dmgTaken.ToString();
			guiVector = Random.Range(-5f, 5f);
			// The prefab needs a Rigidbody: the number is thrown upward at 12 with a random
			// sideways speed in [-5, 5] and destroyed after 0.15 to 0.3 seconds.
			guiTemp.rigidbody.velocity = new Vector3(guiVector, 12f, 0f);
			Destroy(guiTemp, Random.Range(0.15f, 0.3f));
		}
	}

	// 秀出加幾滴血的字樣
	protected void IncreaseHealthText(int increaseHp) {
		if (battleTXT != null && increaseHp != 0) {
			GameObject guiTemp = Instantiate(battleTXT, transform.position, transform.rotation) as GameObject;

			guiTemp.GetComponent<TextMesh>().text = increaseHp.ToString();
			guiTemp.GetComponent<TextMesh>().color = Color.green;

			guiVector = Random.Range(-5f, 5f);
			guiTemp.rigidbody.velocity = new Vector3(guiVector, 12f, 0f);
			Destroy(guiTemp, Random.Range(0.15f, 0.3f));
		}
	}

	// 閃爍為某個顏色
	public void FlashColor(Color newColor) {
		Hashtable hash_color;
		hash_color = new Hashtable();
		
		hash_color.Add("from", entitySprite.color);
		hash_color.Add("to", newColor);
		hash_color.Add("time", changeColor_duration);
		hash_color.Add("OnUpdate", "UpdateSpriteColor");
		hash_color.Add("looptype", iTween.LoopType.none);
		hash_color.Add("easetype", iTween.EaseType.linear);
		// Unlike ChangeColor, this tween ends in ResetColor, so the sprite returns to white
		// instead of staying at newColor.
		hash_color.Add("oncomplete", "ResetColor");
			
		iTween.ValueTo(gameObject, hash_color);
	}

	// 變化color
	public void ChangeColor(Color newColor) {
		Hashtable hash_color;
		hash_color = new Hashtable();
		
		hash_color.Add("from", entitySprite.color);
		hash_color.Add("to", newColor);
		hash_color.Add("time", changeColor_duration);
		hash_color.Add("OnUpdate", "UpdateSpriteColor");
		hash_color.Add("looptype", iTween.LoopType.none);
		hash_color.Add("easetype", iTween.EaseType.linear);
			
		iTween.ValueTo(gameObject, hash_color);
	}

	// 把SpriteRenderer的顏色更新為iTween數值
	public void UpdateSpriteColor(Color color) {
		if (entitySprite == null) {
			return;
		}
		
		entitySprite.color = color;
	}

	// 把Sprite的顏色重設為初始顏色
	void ResetColor() {
		entitySprite.color = Color.white;
	}
	
	public void updateSpriteColor(Color color) {
		
	}

	// 計算傷害方法
	public virtual int CalculateDMG(S_Destructable attacker) {
		// Random.Range with ints excludes the upper bound, hence the + 1.
		int randomDMG = Random.Range(attacker.unitMinATK, attacker.unitMaxATK + 1);
		// Defense is drawn the same inclusive way, from unitMinDEF to unitMaxDEF.
		int defend = Random.Range(unitMinDEF, unitMaxDEF + 1);

		int dmg = randomDMG - defend;

		// A result of zero or less becomes 1, e.g. ATK 3 against DEF 3 deals 1.
		if (dmg <= 0) {
			dmg = 1;
		}

		return dmg;
	}
	
	// 檢查自身是否死亡
	protected virtual void CheckDie() {
		if (curHP <= 0) {
			PlayDieEffect(0.5f);
			// Before the 0.2 second delayed destroy, the object is moved 200 units down and given
			// the IgnoreTrigger layer and Ignore tag; S_DestructableWeapon still counts the Ignore
			// tag as a hit.
			gameObject.transform.Translate(Vector3.down * 200);
			gameObject.layer = LayerMask.NameToLayer("IgnoreTrigger");
			gameObject.tag = "Ignore";
			Destroy(gameObject, 0.2f);
		}
	}
	
	public void SetHp(int newHP) {
		curHP = newHP;
	}
	
	protected virtual void UnderAttackEffect() {
		
	}
	
	// 判斷攻擊種類
	protected virtual void CheckAttackType(s_AttackType aType) {
		
	}
}
