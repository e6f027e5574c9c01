/*
 * Grows a flower in three stages driven by the inherited spawnCounter, swapping sprites and
 * turning its particles on when it is ready to collect.
 */
using UnityEngine;

public class S_ResourceBaseFlower : S_ResourceBase {
	
	public Sprite flowerBase;
	public Sprite manaSmall;
	public Sprite manaBig;
	public Sprite bloomSmall;
	public Sprite bloomBig;

	private int flowerState;
	private SpriteRenderer m_sprite;
	private ParticleRenderer[] flowerParticles;

	protected override void Start () {
		base.Start();
		flowerState = 0;
		m_sprite = GetComponent<SpriteRenderer>();
		flowerParticles = gameObject.GetComponentsInChildren<ParticleRenderer>();
		TurnParticle(false);
	}
	
	protected override void Update () {
		base.Update();
		// While spawnWhenNoResource is set and the player holds 2 or more, the stages are frozen.
		// base.Update has already advanced the counter, though, so growth can jump once the amount
		// drops.
		if(spawnWhenNoResource && m_gameM.GetResourceAmount(resource)>=2){return;}
		if(!stopSpawn){
			// The ready check comes before the halfway check. With spawnTime 10, a counter passing
			// 10 in one frame shows the small stage first and the big one the next frame.
			if(spawnCounter >= spawnTime && flowerState == 1){
				flowerState = 2;
				if(resource == e_resourceTypes.RESOURCE_DEFENSE){
					m_sprite.sprite = manaBig;
				}else{
					m_sprite.sprite = bloomBig;
				}
				finishSpawn = true;
				stopSpawn = true;
				TurnParticle(true);
			}
			if(spawnCounter >= spawnTime/2 && flowerState == 0){
				flowerState = 1;
				if(resource == e_resourceTypes.RESOURCE_DEFENSE){
					m_sprite.sprite = manaSmall;
				}else{
					m_sprite.sprite = bloomSmall;
				}
			}
		}
	}

	protected override void ResetVars(){
		base.ResetVars();
		m_sprite.sprite = flowerBase;
		flowerState = 0;
		TurnParticle(false);
	}

	protected void TurnParticle(bool turnOn){
		if(turnOn){
			for(int i = 0; i < flowerParticles.Length ; i++){
				flowerParticles[i].enabled = true;
			}

		}else{
			for(int i = 0; i < flowerParticles.Length ; i++){
				flowerParticles[i].enabled = false;
			}

		}
	}
}
