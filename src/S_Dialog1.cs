/*
 * Builds a scripted tutorial conversation and runs the game actions tied to it. Start looks up
 * scene objects (seven resource flowers, three enemies and a chest) and fills dialogList. It does
 * this by changing fields of one shared dialog value and adding it after each change, so any field
 * left unset keeps its last value. The actionNum values on the entries match the cases of
 * CheckAction. Some cases finish or advance the dialog at once. Others set startCheckAction, so
 * that Update polls hero status, the camera target or dialogTimer and advances when its condition
 * holds.
 */
using UnityEngine;

public class S_Dialog1 : S_Dialog {
	/// <summary>
	/// Filled from the objects named FirstEnemy0 to FirstEnemy2. Case 11 moves them, and case 23
	/// lowers their speed and sets their hp.
	/// </summary>
	private Transform[] firstEnemy = new Transform[3];
	private GameObject ExplosiveTrapChest;
	/// <summary>
	/// Update enables index 0 once the action 4 resource check passes, and case 11 enables indices
	/// 1 to 6 together. The order does not follow the flower names: index 6 holds ManaFlower3.
	/// </summary>
	private S_ResourceBaseFlower[] resourceFlower = new S_ResourceBaseFlower[7];
	private S_Aegis m_aegis;
	/// <summary>
	/// Built anew in case 21 to send GAME_CLEAR through m_gameM.
	/// </summary>
	private GameMessage message;
	/// <summary>
	/// Start makes savepointDialg refer to this same array, since arrays are reference types.
	/// </summary>
	private int[] localSavepointDialog = {0,10};
	

	protected override void Start () {
		base.Start();
		m_aegis = S_Aegis.S;

		isHodorModeUnlock=m_gameM.GetisHodorModeUnlock();

		// GameObject.Find returns null when no active object has this exact name, and GetComponent
		// on that null throws. So every name here must exist and be active when Start runs.
		resourceFlower[0] = GameObject.Find("Resource_ManaFlower0").GetComponent<S_ResourceBaseFlower>();
		resourceFlower[1] = GameObject.Find("Resource_ManaFlower1").GetComponent<S_ResourceBaseFlower>();
		resourceFlower[2] = GameObject.Find("Resource_ManaFlower2").GetComponent<S_ResourceBaseFlower>();
		resourceFlower[3] = GameObject.Find("Resource_BloomFlower1").GetComponent<S_ResourceBaseFlower>();
		resourceFlower[4] = GameObject.Find("Resource_BloomFlower2").GetComponent<S_ResourceBaseFlower>();
		resourceFlower[5] = GameObject.Find("Resource_BloomFlower3").GetComponent<S_ResourceBaseFlower>();
		resourceFlower[6] = GameObject.Find("Resource_ManaFlower3").GetComponent<S_ResourceBaseFlower>();
		{ for(int i=0;i<3;i++)
			firstEnemy[i]=GameObject.Find("FirstEnemy"+i).transform;}
		// Cases 8 and 11 hide this chest, and case 15 shows it again.
		ExplosiveTrapChest=GameObject.Find("Chest3");
		savepointDialg=localSavepointDialog;


		//dialog
		//trigger1------------
		dialog.dialogText="Where are we\ngrandpa?";
		// Later hero entries leave dialogType unset and keep Hero from here until an instruction
		// entry changes it.
		dialog.dialogType=e_dialogTypes.Hero;
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="This is Crater Forest,\nan ancient place\nfossilized centuries\nlong ago.";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="I could tell you a\nstory or two about\nthe artifacts I've\nuncovered here!";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="...Maybe later grandpa.";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Use the Xbox Joystick (or 'WASD' keys) to move right and left.";
		dialog.dialogType=e_dialogTypes.INSTRUCT_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		// Instruction entries carry the scene object to display in data.
		dialog.data=GameObject.Find("Instruct1");
		dialog.actionNum=0;
		dialogList.Add(dialog);

		dialog.dialogText="Press A (or 'Space') to jump.";
		dialog.dialogType=e_dialogTypes.INSTRUCT_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		dialog.data=GameObject.Find("Instruct2");
		// Action 2 turns on jump control, finishes the dialog and stops Aegis, so the next entry
		// waits for another PlayNextDialog call.
		dialog.actionNum=2;
		dialogList.Add(dialog);


		//trigger2-----------------
		dialog.dialogText="Rats, we're stuck.\nCan you build\nsomething to boost \nus up grandpa?";
		dialog.dialogType=e_dialogTypes.Hero;
		dialog.hero=e_heroTypes.CLU;
		// data is cleared so the hero lines that follow do not carry Instruct2's object.
		dialog.data=null;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Hah! Child's play.";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Press Y (or 'I') to enter the build menu.";
		dialog.dialogType=e_dialogTypes.INSTRUCT_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		dialog.data=GameObject.Find("Instruct3");
		// Action 3 hands control to Bart for building. Update advances once his status becomes
		// ITEM_MENU.
		dialog.actionNum=3;
		dialogList.Add(dialog);

		dialog.dialogText="Press A (or 'K') to Select a Block.";
		dialog.dialogType=e_dialogTypes.INSTRUCT_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		dialog.data=GameObject.Find("Instruct4");
		// Action 4 starts Bart's resource check. Update advances when he reports the resource
		// message, then enables the first mana flower.
		dialog.actionNum=4;
		dialogList.Add(dialog);

		dialog.dialogText="Hmph, I don't have\nenough resources.";
		dialog.dialogType=e_dialogTypes.Hero;
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialog.data=null;
		dialogList.Add(dialog);

		dialog.dialogText="Wow. We're dead.\nAlready.";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Don't be so dramatic.\nBe a good girl and help\nme find something\nto get us out.";
		dialog.hero=e_heroTypes.BART;
		// Action 17 switches character and finishes the dialog, so the Mana Root line plays only
		// on a later PlayNextDialog call.
		dialog.actionNum=17;
		dialogList.Add(dialog);

		dialog.dialogText="How about this\n'Mana Root?'";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Ah yes, 'Mana Root' -\na magical plant\nthat is pliable and\nyet extremely sturdy.";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="This will work\nsplendidly!";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="And so we live...\nto die another day.";
		dialog.hero=e_heroTypes.CLU;
		// Action 6 switches character, finishes the dialog and leaves startCheckAction set. With
		// action 6 current, Update plays the next entry once Bart's status is ITEM_MOVE.
		dialog.actionNum=6;
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.hero=e_heroTypes.NONE;
		// This empty line's action 7 only sets startCheckAction. Update then finishes the dialog
		// once Bart's status is MOVING.
		dialog.actionNum=7;
		dialogList.Add(dialog);

		dialog.dialogText="What's the matter?\nCan't keep up\nwith an old man?\n";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Very funny grandpa.";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=17;
		dialogList.Add(dialog);




		dialog.dialogText="Clu!";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Grandpa! I'm trapped\non the other side!";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Stay calm Clu.\nJust remember what I\ntaught you.";
		dialog.hero=e_heroTypes.BART;
		// actionNum 0 and 1 have no case in CheckAction and fall to default, so these entries
		// start no game action there.
		dialog.actionNum=0;
		dialogList.Add(dialog);

		dialog.dialogText="A red horned beetle?\nUgh, just my luck.";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		// facingDirection stays 1 for every later entry until Clu's next line sets it back to 0.
		dialog.facingDirection=1;
		dialogList.Add(dialog);

		dialog.dialogText="Clu can fire her rifle by pressing X (or 'J').";
		dialog.dialogType=e_dialogTypes.INSTRUCT_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		dialog.data=GameObject.Find("Instruct5");
		// Action 16 gives Clu action control and finishes the dialog.
		dialog.actionNum=16;
		dialogList.Add(dialog);

		//trigger3---------------
		dialog.dialogText="";
		// From here on, until the Tutor6 entry, entries with no hero show as INSTRUCT_TEXT because
		// dialogType is not reset; hero lines show in their hero's box whatever the type.
		dialog.dialogType=e_dialogTypes.INSTRUCT_TEXT;
		dialog.hero=e_heroTypes.NONE;
		dialog.data=null;
		dialog.actionNum=0;
		dialogList.Add(dialog);

		dialog.dialogText="I wonder how grandpa is\ndoing...";
		dialog.hero=e_heroTypes.CLU;
		// Action 8 switches character, hides the chest and plays the next entry at once.
		dialog.actionNum=8;
		dialog.facingDirection=0;
		dialogList.Add(dialog);

		dialog.dialogText="What have I gotten\nmyself into this\ntime...";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=0;
		dialogList.Add(dialog);

		//trigger4----------
		dialog.dialogText="A 'Bloom Flower' out\nhere? I didn't think\nthey grew this\nfar east.";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="...Has the Empire\nbeen here?";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=0;
		dialogList.Add(dialog);


		//trigger5------------
		dialog.dialogText="Clu!";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Grandpa!\nYou're alright!";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Bahaha, did you miss\nme my darling?";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Please never call me\nthat again. Ever.";
		dialog.hero=e_heroTypes.CLU;
		// Action 18 makes Clu follow again and finishes the dialog.
		dialog.actionNum=18;
		dialogList.Add(dialog);

		dialog.dialogText="Oh my god... I didn't\nthink it existed...\nAegis 'The Shield\nof the Gods...'";
		dialog.hero=e_heroTypes.CLU;
		// Action 10 zooms the camera onto AegisViewPoint, stops Clu following and calls
		// FoundAegis, but does not advance the dialog itself.
		dialog.actionNum=10;
		dialog.facingDirection=1;
		dialogList.Add(dialog);

		dialog.dialogText="Careful Clu. We don't\nknow how it works.";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Right. And the entire\nvillage is depending\non us.";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialog.facingDirection=0;
		dialogList.Add(dialog);

		dialog.dialogText="I'll insert the\n'Energi Stone' into\nAegis now.";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		//trigger6------------

		dialog.dialogText="";
		dialog.hero=e_heroTypes.NONE;
		dialog.actionNum=0;
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.hero=e_heroTypes.NONE;
		// Action 19 shakes the camera and starts Aegis.
		dialog.actionNum=19;
		dialogList.Add(dialog);

		dialog.dialogText="More monsters!?";
		dialog.hero=e_heroTypes.CLU;
		// Action 11 enables flowers 1 to 6, moves the three first enemies, plays the first one's
		// sound and zooms the camera onto it.
		dialog.actionNum=11;
		dialogList.Add(dialog);

		dialog.dialogText="They're usually so\ndocile! Why are they\ncoming towards us?";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="I haven't the\nfaintest idea...\nDon’t let them get\nto Aegis!";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.hero=e_heroTypes.NONE;
		dialog.actionNum=1;
		// data stays set to Tutor5 for the entries after it, until the Tutor6 entry replaces it.
		dialog.data=GameObject.Find("Tutor5");
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.hero=e_heroTypes.NONE;
		// Action 23 sets speed 0.5 and hp 25 on each first enemy, shows phase hint 2 and sets
		// levelSavePoint to 1.
		dialog.actionNum=23;
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.hero=e_heroTypes.NONE;
		dialog.actionNum=0;
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.hero=e_heroTypes.NONE;
		dialog.actionNum=0;
		dialogList.Add(dialog);
		
		dialog.dialogText="They're coming from\nboth sides!";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="You take one side\nand I’ll take the other!";
		dialog.hero=e_heroTypes.BART;
		// Action 12 starts the enemy countdown and time counting, stops Bart's build animation and
		// moves straight on.
		dialog.actionNum=12;
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.dialogType=e_dialogTypes.TUTOR_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		dialog.actionNum=1;
		dialog.data=GameObject.Find("Tutor6");
		dialogList.Add(dialog);

		dialog.dialogText="Use the Bumper (or 'U') to switch characters.";
		dialog.dialogType=e_dialogTypes.INSTRUCT_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		// Action 14 gives both heroes their controls and enables character switching. Update
		// advances when the camera target becomes Bart or when dialogTimer reaches 10.
		dialog.actionNum=14;
		dialog.data=GameObject.Find("Instruct7");
		dialogList.Add(dialog);

		dialog.dialogText="If the player switches away from Clu,\nshe will continue to fire her weapon.";
		dialog.dialogType=e_dialogTypes.INSTRUCT_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		// Action 20 only waits: Update advances once dialogTimer reaches 10.
		dialog.actionNum=20;
		dialog.data=GameObject.Find("Instruct8");
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.dialogType=e_dialogTypes.INSTRUCT_TEXT;
		dialog.hero=e_heroTypes.NONE;
		dialog.actionNum=0;
		dialog.data=null;
		dialogList.Add(dialog);

		//trigger7-------------------
		dialog.dialogText="Clu! Help me setup\ndefenses!";
		dialog.dialogType=e_dialogTypes.Hero;
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="With what!";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);
	
		dialog.dialogText="Your hunting traps!";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Oh. Right!";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.dialogType=e_dialogTypes.TUTOR_IMAGE;
		dialog.hero=e_heroTypes.NONE;
		// Action 15 gives Clu build control, shows the chest again and finishes the dialog.
		dialog.actionNum=15;
		dialog.data=GameObject.Find("Tutor8");
		dialogList.Add(dialog);

		dialog.dialogText="";
		dialog.dialogType=e_dialogTypes.INSTRUCT_TEXT;
		dialog.hero=e_heroTypes.NONE;
		// Action 22 waits until the camera target is named Bart or Clu.
		dialog.actionNum=22;
		dialog.data=null;
		dialogList.Add(dialog);
		
		dialog.dialogText="Aegis is powering on!";
		dialog.dialogType=e_dialogTypes.Hero;
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Yes! With this,\nwe’ll finally be able\nto fight back\nand defend our village!";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="What happened?";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="!?";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Why did it stop moving!";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="It must have ran out\nof power. We’ll need to\ncollect more energi\nstones in order\nto power it back up.";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="Where are we going\nto find more\nenergi stones?";
		dialog.hero=e_heroTypes.CLU;
		dialog.actionNum=1;
		dialogList.Add(dialog);

		dialog.dialogText="We’ll need to explore\ndeeper into these\nruins...";
		dialog.hero=e_heroTypes.BART;
		// Action 21 ends the level by sending a GAME_CLEAR message.
		dialog.actionNum=21;
		dialogList.Add(dialog);
		
		//trigger end (game clear)
		}

	/// <summary>
	/// Replaces the base Update without calling it, and runs every frame.
	/// </summary>
	protected override void Update () {
		if(isTimerOn){
			// dialogTimer grows only while isTimerOn, which cases 14 and 20 switch on. Nothing
			// here resets it.
			dialogTimer += Time.deltaTime;
		}

		// Each branch clears startCheckAction before advancing. A condition that stays true for
		// many frames therefore moves the dialog on only once.
		if(startCheckAction)
		{
			if(m_currentActionNum==3){	//Start check "InventoryMenu"
				if(S_HeroBart.S.getStatus()==e_playerStatus.ITEM_MENU){
					startCheckAction=false;
					PlayNextDialog();
				}

			}
			else if(m_currentActionNum==4){	//start check "enough resource"
				if(S_HeroBart.S.GetEnoughResourceMessage()){
					S_HeroBart.S.FinishResourceCheck();//show hint message on screen
					startCheckAction=false;
					PlayNextDialog();
					resourceFlower[0].enabled=true;
				}
			}
			else if(m_currentActionNum==6 || m_currentActionNum==9){	//start check "item move"
				if(S_HeroBart.S.getStatus()==e_playerStatus.ITEM_MOVE){
					startCheckAction=false;
					PlayNextDialog();
				}
			}
			else if(m_currentActionNum==7){	//start check "player move"
				if(S_HeroBart.S.getStatus()==e_playerStatus.MOVING){
					startCheckAction=false;
					FinishDialog();
				}
			}
			else if(m_currentActionNum==14){	//start check "camera changed" or "time out"
				// Switching the camera to Bart ends the wait early. Otherwise the wait ends at
				// dialogTimer 10, which is ten seconds after case 14 if the timer started from 0.
				if(m_camera.GetPoi().name=="Bart"){
					startCheckAction=false;
					CloseDialgTimer();
					PlayNextDialog();
				}else if(dialogTimer>=10){
					startCheckAction=false;
					CloseDialgTimer();
					PlayNextDialog();
				}
			}
			else if(m_currentActionNum==20){	//start check "time out"
				if(dialogTimer>=10){
					startCheckAction=false;
					CloseDialgTimer();
					PlayNextDialog();
				}
			}
			else if(m_currentActionNum==22){	//start check "camera changed"
				// Either hero's name ends this wait, unlike action 14, which accepts only Bart.
				if(m_camera.GetPoi().name=="Bart" || m_camera.GetPoi().name=="Clu"){
					startCheckAction=false;
					PlayNextDialog();
				}
			}
			else if(m_currentActionNum==24){	//start check "inventory menu changed"
				if(S_HeroBart.S.getStatus()==e_playerStatus.ITEM_MENU){
					startCheckAction=false;
					PlayNextDialog();
				}
			}
		}
	}

	/// <summary>
	/// Cases 2, 5, 15, 16, 17 and 18 finish the dialog, and cases 8, 12, 13 and 100 play the next
	/// entry at once. Cases 3, 4, 7, 9, 14, 20, 22 and 24 set startCheckAction for Update to poll,
	/// and case 6 both finishes the dialog and sets it. The rest act only on the scene.
	/// </summary>
	protected override void CheckAction(int n){
		switch (n){
		case 2:
			m_gameM.characterJumpControll=true;
			FinishDialog();
			m_aegis.StopAegis();
			break;
			
		case 3:
			startCheckAction=true;
			// Bart stops following and gains build control before Update starts watching for the
			// item menu.
			m_gameM.PlayerChangeCharacter(1,1);
			S_HeroBart.S.isFollowingOthers=false;
			S_HeroBart.S.characterBuildControll=true;
			break;

		case 4:
			startCheckAction=true;
			S_HeroBart.S.StartCheckEnoughResource();
			break;
			
		case 5:
			m_gameM.PlayerChangeCharacter(1,1);
			FinishDialog();
			break;

		case 6:
			m_gameM.PlayerChangeCharacter(1,1);
			startCheckAction=true;
			FinishDialog();
			break;
		case 7:
			startCheckAction=true;
			break;
		case 8:
			m_gameM.PlayerChangeCharacter(1,1);
			ExplosiveTrapChest.SetActive(false);
			PlayNextDialog();
			break;
		case 9:
			startCheckAction=true;
			break;
		case 10:
			m_camera.ZoomInTarget(GameObject.Find("AegisViewPoint").transform,2.0f,true);
			S_HeroClu.S.isFollowingOthers=false;
			m_aegis.FoundAegis();
			break;

		case 11:
			// Covers indices 1 to 6; index 0 was enabled earlier by the action 4 check in Update.
			for(int i=1;i<=6;i++)
				resourceFlower[i].enabled=true;
			{for(int i=0;i<3;i++)
					firstEnemy[i].position=new Vector2(firstEnemy[i].position.x-8.0f,firstEnemy[i].position.y+4.0f);}
			firstEnemy[0].GetComponent<AudioSource>().Play();
			m_camera.ZoomInTarget(firstEnemy[0],1.4f,true);

			m_gameM.PlayerChangeCharacter(1,1);
			if(ExplosiveTrapChest!=null)
				ExplosiveTrapChest.SetActive(false);
			break;

		case 12:
			m_enemyLevelM.StartCountDown();
			m_gameM.StartTimeCounting();
			m_gameM.ResetTimeCounting();
			S_HeroBart.S.StopBuildAnim();
			PlayNextDialog();
			break;
		case 13:
			PlayNextDialog();
			break;
		case 14:
			startCheckAction=true;
			S_HeroClu.S.autoActionControll=true;
			S_HeroBart.S.actionControll=true;
			S_HeroBart.S.autoActionControll=true;
			m_gameM.characterChangeControll=true;
			// Starts dialogTimer for the 10-second fallback in Update.
			isTimerOn=true;
			break;
		case 15:
			S_HeroClu.S.characterBuildControll=true;
			if(ExplosiveTrapChest!=null)
				ExplosiveTrapChest.SetActive(true);
			FinishDialog();
			break;
		case 16:
			S_HeroClu.S.actionControll=true;
			FinishDialog();
			break;
		case 17:
			m_gameM.PlayerChangeCharacter(1,1);
			FinishDialog();
			break;
		case 18:
			S_HeroClu.S.isFollowingOthers=true;
			FinishDialog();
			break;
		case 19:
			m_camera.DoShake(true);
			m_aegis.StartAegis();
			break;
		case 20:
			startCheckAction=true;
			isTimerOn=true;
			break;
		case 21:
			message=new GameMessage();
			message.mType=e_messageTypes.GAME_CLEAR;
			m_gameM.TranslateMessage(message);
			break;
		case 22:
			startCheckAction=true;
			break;
		case 23:
{for(int i=0;i<3;i++){
					// Each first enemy needs both components here. Otherwise GetComponent returns
					// null and the call throws.
					firstEnemy[i].GetComponent<S_Enemy>().SetSpeed(0.5f);
					firstEnemy[i].GetComponent<S_DestructableEntity>().SetHp(25);
				}}
			m_enemyLevelM.ShowPhaseHint(2);
			m_gameM.levelSavePoint=1;
			break;
		case 24:
			startCheckAction=true;
			// Gives Bart an item amount and recycle control; Update then waits for the item menu.
			S_HeroBart.S.SetItemAmount(1,5);
			S_HeroBart.S.SetRecycleControll(1);
			break;
		case 100:
			// Switches character and moves straight to the next entry.
			m_gameM.PlayerChangeCharacter(1,1);
			PlayNextDialog();
			break;

		default:
			break;
		}
	}
}
