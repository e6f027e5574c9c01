/*
 * Runs a chest the hero opens. Pressing X inside its trigger unlocks an ability node in
 * S_HerosBuildingData and plays the open animation. ShowAbilityGUI spawns a rising sprite, and one
 * second later that sprite and the chest fade out and are destroyed. In Start, the chest removes
 * itself if a save point is set and CheckAbility reports the node as already held. When tutor is
 * nonzero, the hero is held in dialog, and the tutorial image named Tutor plus that number plays
 * once the fade ends.
 */
using UnityEngine;

public class S_Chest : S_TriggeredObject {

	private S_GameManager m_gameM;
	private S_DialogManager m_dialogM;

	public e_heroTypes hero;
	private S_HerosBuildingData m_heroBuildingData;
    /// <summary>
    /// Passed with hero to UnlockNode and CheckAbility to pick the node this chest grants.
    /// </summary>
    public int[] NodePosition = new int[3];

	private bool isTriggered = false;
	public float fadeDuration = 5;
	private float startFadeTime;
	/// <summary>
	/// Index 0 is the chest's own renderer, set in Start. Index 1 is the ability sprite, set only
	/// by ShowAbilityGUI. Update's fade reads both.
	/// </summary>
	private SpriteRenderer[] chestRender = new SpriteRenderer[2];
	private Color[] startColor = new Color[2];
	private Color endColor;
	public GameObject abilitySprite;
	private GameObject tmpGUISprite;
	private float GUITimer;
	private bool isGUIShow = false;
	private bool isFadeout;
	public int tutor;
	private Transform instruction;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		m_gameM = S_GameManager.S;
		m_heroBuildingData = S_HerosBuildingData.S;
		m_dialogM = S_DialogManager.S;
		if(m_gameM.levelSavePoint != 0){
			CheckChestAbility();
		}
		anim = transform.GetComponent<Animator>();
		chestRender[0] = gameObject.GetComponent<SpriteRenderer>();
		startColor[0] = chestRender[0].color;
		endColor = Color.clear;
		instruction = GameObject.Find("InstructChest").transform;
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		if(isGUIShow){
			GUITimer += Time.deltaTime;
			// Grows 1% and rises 0.02 units each frame until scale x reaches 3, which takes about
			// 111 frames from a scale of 1.
			if(tmpGUISprite.transform.localScale.x < 3){
				tmpGUISprite.transform.Translate(Vector3.up * 0.02f);
				tmpGUISprite.transform.localScale = tmpGUISprite.transform.localScale * 1.01f;
			}
			if(GUITimer >= 1){
				isGUIShow = false;
				isFadeout = true;
				startFadeTime = Time.time;
			}
		}else if(isFadeout){
			// The lerp fraction runs from 0 to 1 over fadeDuration seconds; with a duration of 5,
			// the colors are halfway to clear after 2.5 s.
			chestRender[0].color = Color.Lerp(startColor[0],endColor,(Time.time- startFadeTime) / fadeDuration);
			chestRender[1].color = Color.Lerp(startColor[1],endColor,(Time.time- startFadeTime) / fadeDuration);
			if((Time.time- startFadeTime) / fadeDuration > 1){
				Destroy(chestRender[1].gameObject);
				Destroy(chestRender[0].gameObject);
				if(tutor != 0){
					s_dialogSet dialog;
					dialog = new s_dialogSet();
					dialog.dialogText = string.Empty;
					dialog.dialogType = e_dialogTypes.TUTOR_IMAGE;
					dialog.hero = e_heroTypes.NONE;
					dialog.actionNum = 0;
					dialog.data = GameObject.Find("Tutor" + tutor);
					m_dialogM.PlayDialog(dialog);
				}
			}
		}
	}

	protected void OnTriggerEnter2D(Collider2D other){
		if(!isTriggered && other.tag.Equals("HeroTrigger")){
			m_dialogM.ShowInstructImage(instruction);
		}
	}

	protected void OnTriggerExit2D(Collider2D other){
		if(!isTriggered && other.tag.Equals("HeroTrigger")){
			m_dialogM.HideInstructImage();
		}
	}
	
	public override void DoTrigger() {
		// The flag makes the unlock run once and also stops the trigger enter and exit handlers
		// from showing the prompt again.
		if(isTriggered == false){
			isTriggered = true;
			base.DoTrigger();
			UnlockChest();
			m_dialogM.HideInstructImage();
			if(tutor != 0){
				m_hero.StopHeroMovement();
				m_hero.heroStatus = e_playerStatus.IN_DIALOG;
			}
		}
	}

	private void UnlockChest(){
		m_heroBuildingData.UnlockNode(hero,NodePosition);
		PlayAnimation("OpenChest");
	}

	public void ShowAbilityGUI(){
		tmpGUISprite = Instantiate(abilitySprite,transform.position,Quaternion.identity) as GameObject;
		chestRender[1] = tmpGUISprite.GetComponent<SpriteRenderer>();
		startColor[1] = chestRender[1].color;
		isGUIShow = true;
	}

	private void CheckChestAbility(){
		if(m_heroBuildingData.CheckAbility(hero,NodePosition)){
			Destroy(gameObject);
		}
	}
	
	public override void heroTriggerExit(){
		m_dialogM.HideInstructImage();
	}

	protected override void HandleUpdateMessage(){
		while(m_messageQueue.Count>0){
			GameMessage AMessage = m_messageQueue.Dequeue();
			switch(AMessage.mType){
				case e_messageTypes.INPUT_X_DOWN:
				{m_hero = (S_HERO)AMessage.sender;DoTrigger();}
				break;
				default:
				break;
			}	
		}
	}
}
