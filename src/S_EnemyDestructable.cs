/*
 * Applies player weapon hits to an enemy: damage, knockback, slow and ice effects act on the
 * S_Enemy on the same object, and reaching zero HP drops a resource and reports the death. Slow
 * from overlapping slow weapons is counted in slowCount: the first hit applies the rate and tint,
 * and the last weapon leaving restores speed and colour. Ice is timed in UnderAttackEffect and
 * undone after effectDuration.
 */
using UnityEngine;

public class S_EnemyDestructable : S_DestructableEntity {
	protected S_Enemy currentEnemy;
	protected bool isBeenSlow = false;
	private bool isEnemyDie = false;
	protected int slowCount = 0;
	
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	protected override void Start () {
		base.Start ();
		this.currentEnemy = this.GetComponent<S_Enemy>();
	}

	protected override void Update () {
		base.Update ();
	}

	protected virtual void OnTriggerEnter2D(Collider2D collider){
		GameObject gameObj = collider.gameObject;
		// Objects tagged Ignore on death take no further hits.
		if(this.gameObject.tag != "Ignore" && gameObj.tag.Equals("PlayerWeapon")){ 
			S_Destructable attacker = gameObj.GetComponent<S_Destructable>();
			if(attacker == null) return ;
			if(vulnerableEffect == e_damageEffectTypes.DAMAGE_ALL || attacker.getDamageEffect() == vulnerableEffect){
				dmgTaken = this.CalculateDMG(attacker);
				this.TakeDamage(dmgTaken);
			}
			if(attacker.damageEffect == e_damageEffectTypes.DAMAGE_KNOCKBACK){
				this.currentEnemy.GetKnockBack();
			}
			
			if(attacker.getAttackType() != e_attackTypes.NONE){
				CheckAttackType(attacker.entityType);
			}
			
			CheckDie();
		}
	}
	
	protected virtual void OnTriggerExit2D(Collider2D collider){
		GameObject gameObj = collider.gameObject;
		if(gameObj.tag.Equals("PlayerWeapon")){ 
			S_Destructable weapon = gameObj.GetComponent<S_Destructable>(); //canon
			if(weapon == null) return ;
			if(weapon.getDamageEffect() == e_damageEffectTypes.DAMAGE_SLOW){
				this.slowCount--;
				if(this.slowCount == 0){
					this.currentEnemy.ResetSpeed();
					this.flashDamageColor = true;
					this.ChangeColor(Color.white);
					isBeenSlow = false;
				}
			}
		}
	}

	//Count the DMG.
	public override int CalculateDMG(S_Destructable attacker){
		int newDMG;

		//Caculate the DMG equation.
		//Method 2. Attacker Normal ATK - nme lower bond DEF > 0 ; Atk lower bond = 0; atk = Random (Atk Lower, Atk Upper)		
		int attackerHpDec = UnityEngine.Random.Range(attacker.unitMinATK, attacker.unitMaxATK + 1);
		// Both rolls add 1 to the maximum because integer Random.Range excludes its upper bound. A
		// zero attack roll deals 0, and any other roll deals at least 1.
		if(attackerHpDec == 0){
			newDMG = 0;
		}else{
			// Each difficulty step cuts attack by 20%: a roll of 10 at gameDifficulty 1 gives
			// (int)(10 * 0.8) = 8, and a defence roll of 3 leaves 5.
			attackerHpDec = (int) (attackerHpDec * (1f + (0 - gameDifficulty) * 0.2f));
			int opponentDefDec = UnityEngine.Random.Range(this.unitMinDEF, this.unitMaxDEF + 1);
			newDMG = attackerHpDec - opponentDefDec;
			// Results of zero or less become 1.
			if(newDMG <= 0) newDMG = 1;
		}
		//Calculate the SubEffect.
		if(attacker.getDamageEffect() == e_damageEffectTypes.DAMAGE_SLOW){
			// Counted on every slow hit to pair with the decrement on exit; only the first applies
			// the rate, so overlapping slows do not multiply.
			this.slowCount ++;
			if(!this.isBeenSlow){
				this.currentEnemy.SetSpeedByRate(((S_DestructableWeapon)attacker).slowEffectRate);
				this.flashDamageColor = false;
				this.ChangeColor(attacker.entityType.effectColor);
				isBeenSlow = true;
			}
		}
		return newDMG;
	}

	protected override void CheckDie(){
		// isEnemyDie keeps the death from running twice before the delayed Destroy.
		if(this.curHP <= 0f && !this.isEnemyDie){
			this.isEnemyDie = true;
			this.gameObject.layer = LayerMask.NameToLayer("IgnoreTrigger");
			this.gameObject.tag = "Ignore";
			this.PlayDieEffect(0.5f);
			
			// Integer Random.Range(1,10) yields 1 to 9, so RNG is 0.1 to 0.9. With both
			// percentages at 0.3, rolls 0.1 to 0.3 drop mana, 0.4 to 0.6 drop bloom, and higher
			// rolls drop nothing.
			float RNG = UnityEngine.Random.Range(1,10) / 10f;
			
			if(RNG <= this.r_defensePercentage){
				this.spawnResource = (GameObject)Instantiate(GameObject.Find ("Resource_Mana"),this.transform.position,Quaternion.identity);
			}else if(RNG <= this.r_offensePercentage + this.r_defensePercentage){
				this.spawnResource = (GameObject)Instantiate(GameObject.Find ("Resource_Bloom"),this.transform.position,Quaternion.identity);
			}

			if(this.isDialogTrigger){
				m_dialogM.PlayNextDialog();
			}
			this.currentEnemy.Die();
			// Moves the object 200 units down so it is out of play while Destroy waits 0.5 seconds
			// for the die effect.
			this.gameObject.transform.Translate(Vector3.down * 200);
			Destroy(this.gameObject,0.5f);
		}
	}

	protected override void UnderAttackEffect(){
		this.effectTimer += Time.deltaTime;
		this.subeffectTimer += Time.deltaTime;
		if(this.effectTimer >= receivedAttackType.effectDuration){
			effectTimer = 0f;
			subeffectTimer = 0f;
			isUnderEffectDamage = false;
			switch(this.receivedAttackType.attacktype){
			case e_attackTypes.ICE:
				ChangeColor(Color.white);
				this.currentEnemy.ResetSpeed();
				this.transform.GetComponent<Animator>().speed = 1;
				break;
			}
		}else{
			
		}
	}
	protected override void CheckAttackType(s_AttackType aType){
		isUnderEffectDamage = true;
		receivedAttackType = aType;
		float prop = UnityEngine.Random.Range(0.0f,1.0f);
		switch(receivedAttackType.attacktype){
		case e_attackTypes.ICE:
			currentEnemy.SetSpeedByRate(receivedAttackType.effectRate);
			ChangeColor(receivedAttackType.effectColor);
			// With chance subeffectRate the enemy freezes, with speed multiplied by 0 and the
			// animator paused; UnderAttackEffect undoes both when the ice ends.
			if(prop <= receivedAttackType.subeffectRate){
				this.currentEnemy.SetSpeedByRate(0f);
				this.transform.GetComponent<Animator>().speed = 0f;
			}
			break;
		}
	}
}
