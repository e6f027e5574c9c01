/*
 * Runs one level's loop between a timed player phase and an enemy wave phase. Update counts
 * playerPhaseTime down, and at zero calls StartBattle, which advances currentWave and sets
 * isInBattle. Update then spawns that wave's rows from m_waveList one at a time through
 * GenerateWave, waiting each row's delay between spawns. EnemyDetect counts each enemy on its side
 * of the base and drives the alarm icons. When spawning is done and both counts are zero, it calls
 * the CheckAfterWave hook and sets countDown again, and the next Update restarts the player phase.
 * Start must find the named scene objects before Update uses them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class S_EnemyLevel : MonoBehaviour
{
	// Managers
	protected S_GameManager 					m_gameM;
	protected S_EnemyLevelManager				m_enemyM;
	protected S_DialogManager					m_dialogM;
	protected S_Camera							m_camera;

    // targetBase position
    protected float								m_currentTargetX;

    // GUI
    protected GameObject						GUIWave;
    protected GameObject						GUIPlayerPhaseHint;
    protected GameObject						GUIEnemyPhaseHint;
    protected GameObject						GUITime;
    protected GameObject						GUITimeBar;
    protected GameObject						GUIRightAlarm1;
    protected GameObject						GUIRightAlarm2;
    protected GameObject						GUIRightAlarm3;
    protected GameObject						GUILeftAlarm1;
    protected GameObject						GUILeftAlarm2;
    protected GameObject						GUILeftAlarm3;

    // time couting
    protected int								min;
    protected int								sec;

    /// <summary>
    /// Holds the player-phase countdown in seconds. Once countDown is false it also serves as the
    /// stopwatch for the enemy-phase hint: it counts up from 0 and is then refilled to
    /// playerPhaseTime.
    /// </summary>
    protected float								timeCounter;

	/// <summary>
	/// Master switch for the timer and spawning in Update. IntroduceEnemy clears it and
	/// FinishIntroduceEnemy sets it again.
	/// </summary>
	public bool 								startCount 						= false;
	protected bool								isStartIntroduce				= false;


    // Enemy Generation
    public int                          		enemyFromRight 					= 0;		// count the enemy in right part for indicate
    public int                          		enemyFromLeft  					= 0;		// count the enemy in left part for indicate
    private bool                        		isSpawnFinish                  	= false;	// before we go next wave, we need check wether it was started or not
    public bool                         		isInBattle                     	= false;	// is in battle now
    protected Transform[]               		enemySpawnPoint;							// for assign the spawn point for the enemies
    protected GameObject[]              		enemies;									// prepare for diff level enemies
    protected bool                      		isGenerateAllEnemy  			= false;	// wether we genenrate all of the enemies for now level
    protected GameObject                		m_enemy;									// temp var

    /// <summary>
    /// Row index into the current wave's data. It is reset to 0 once the call after the last row
    /// marks the wave done.
    /// </summary>
    protected int                       		spawnCounter 					= 0;		// counter for spawned enemies in the current wave
    /// <summary>
    /// Time.time of the last spawn. Update compares it with spawnDuration to decide when the next
    /// row may spawn.
    /// </summary>
    protected float                     		spawnTime						= 0f;

    public float                        		playerPhaseTime                = 30f;	// time for each cycle (time for player action)
    public bool                         		countDown                      = true;	// star count? for player time
    public List<Collider2D>              		levelEnemies 					= new List<Collider2D>();
    /// <summary>
    /// -1 means no wave has started yet. StartBattle moves it to 0 for the first battle, and the
    /// value indexes m_waveList.
    /// </summary>
    public int                          		currentWave                   	= -1;	// current wave
    public float                        		phaseHintTime                  	= 5f;	// the cycle transfer hint show time

	/// <summary>
	/// GenerateWave casts each entry to float[,]: one row per enemy, with columns for the enemy
	/// type (1-based into enemies), the spawn point index, and the seconds to wait before the next
	/// row.
	/// </summary>
	protected System.Collections.ArrayList		m_waveList						= new System.Collections.ArrayList();

	/// <summary>
	/// The first gap uses this default. After that, each spawned row overwrites it with its own
	/// third column.
	/// </summary>
	protected float 							spawnDuration 					= 1.5f;	
	protected bool								isSpawn 						= true;				// false: is spawning other monster, true: spawn finished
	protected Vector3							outScreenPoint					= new Vector3(0f, 0f, -10f);	// where GUI won't be seen

    // Sound and Music
    protected GameObject                		timeBar;
    /// <summary>
    /// True while a phase hint is up. In the countdown branch it marks that the player-phase setup
    /// has already run; in the battle branch it keeps the enemy-hint stopwatch running.
    /// </summary>
    protected bool                      		isPhaseShow;

    public AudioClip                    		a_EnemyPhaseMusic;
    public AudioClip                    		a_PlayerPhaseMusic;
    public AudioClip                    a_WaveAlert;

	/// <summary>
	/// Singletons and GUI objects are found by name here, so scene objects with these names must
	/// exist. The timer starts full.
	/// </summary>
	protected virtual void Start()
	{
        m_gameM = S_GameManager.S;
		m_enemyM = S_EnemyLevelManager.S;
		m_dialogM = S_DialogManager.S;
		m_camera = S_Camera.S;

		// The base's x position splits the field: an enemy spawned at or right of it counts as
		// right-side, any other as left-side.
		m_currentTargetX = GameObject.Find("Base").transform.position.x;

        GUITime = GameObject.Find("TimeCount");
        GUITimeBar = GameObject.Find("TimeBar");
        GUIPlayerPhaseHint = GameObject.Find("PlayerPhase");
        GUIEnemyPhaseHint = GameObject.Find("EnemyPhase");
        timeBar = GameObject.Find("TimeCounterBar");
        GUIWave = GameObject.Find("WaveCount");

        GUIRightAlarm1 = GameObject.Find("RightAlarm1");
        GUIRightAlarm2 = GameObject.Find("RightAlarm2");
        GUIRightAlarm3 = GameObject.Find("RightAlarm3");
        GUILeftAlarm1 = GameObject.Find("LeftAlarm1");
        GUILeftAlarm2 = GameObject.Find("LeftAlarm2");
        GUILeftAlarm3 = GameObject.Find("LeftAlarm3");

        timeCounter = playerPhaseTime;
	}
	protected virtual void Update() 
	{
		if (startCount)
		{
			if (countDown)
			{

				// Example: a timeCounter of 75.4 gives min 1 and sec 15, shown as 01:15.
				timeCounter -= Time.deltaTime;
				min = (int)(timeCounter / 60);
				sec = (int)(timeCounter % 60);
				GUITime.GetComponentInChildren<TextMesh>().text =  string.Format("{0:00}:{1:00}", min, sec);

				// time bar
				timeBar.transform.localScale = new Vector3(timeCounter / playerPhaseTime, 1f, 1f);

				// Runs on the first countdown frame after a switch. It leaves battle mode and sets
				// up the player-phase GUI and music, once per phase.
				if (isPhaseShow == false)
				{
                    isInBattle = false;
                    ShowTimebar(GUITimeBar);
					HidePhaseHint(GUIEnemyPhaseHint);
					ShowPhaseHint(GUIPlayerPhaseHint);
					m_gameM.PlayMusic(a_PlayerPhaseMusic, 1f);
					isPhaseShow = true;
				}
				else
				{
					// The player hint hides after phaseHintTime seconds, or once 10% or less of
					// the time remains. With 30 s and 5 s, it hides when 25 s are left.
					if ((playerPhaseTime -  timeCounter) >= phaseHintTime | (timeCounter / playerPhaseTime) <= 0.1f)
					{
						HidePhaseHint(GUIPlayerPhaseHint);
					}
				}

				// Timer ran out. These are the same hand-off steps as SkipPlayerPhase: the
				// countdown stops, the bar hides, and StartBattle opens the next wave with its
				// hint, alert and music.
				if (timeCounter <= 0)
				{
					countDown = false;

					// Pinned to 0 so the else branch can count the hint time up from zero.
					timeCounter = 0;

                    HideTimebar(GUITimeBar);
					StartBattle();
					ShowPhaseHint(GUIEnemyPhaseHint);
                    audio.PlayOneShot(a_WaveAlert);
					m_gameM.PlayMusic(a_EnemyPhaseMusic, 1f);
                    ShowWave(GUIWave);
				}
			}
			else
			{
				if (isPhaseShow)
				{
					// Here timeCounter rises from 0 as the stopwatch for how long the enemy hint
					// and wave label stay up.
					timeCounter += Time.deltaTime;
					if (timeCounter >= phaseHintTime)
					{
						HidePhaseHint(GUIEnemyPhaseHint);
                        HideWave(GUIWave);
						isPhaseShow = false;
						// Refilled so that, once a cleared wave sets countDown again, the next
						// countdown starts full.
						timeCounter = playerPhaseTime;
					}
				}
			}

			// if we are in battle now, we start to generate the enemies
			if (isInBattle == true)
			{
				// Keeps the index at 0 or above before GenerateWave uses it on m_waveList.
				if (currentWave < 0)
					currentWave++;
				if (isGenerateAllEnemy == false)
				{
					// One row per call. GenerateWave clears isSpawn, and isSpawn is set again only
					// after that row's delay has passed, so enemies arrive one at a time.
					if (isSpawn == true)
					{
						GenerateWave(currentWave);
					}
					else if (isSpawn == false && (Time.time - spawnTime) >= spawnDuration)
					{
						isSpawn = true;
					}
				}
			}
		}

        // Polled every frame, even while startCount is false. The introduction ends as soon as the
        // camera reports that it is following the player again.
        if (isStartIntroduce == true)
		{   
			if (m_camera.CheckisFollowingPlayer())
			{
				FinishIntroduceEnemy();
			}
		}
	}
	
	/// <summary>
	/// Ends the player phase at once, with the same steps as the timer reaching zero. timeCounter
	/// is set to 0 so the enemy-hint stopwatch in Update counts up from zero.
	/// </summary>
	public void SkipPlayerPhase()
	{
		HidePhaseHint(GUIPlayerPhaseHint);
        
		countDown = false;
		timeCounter = 0;
		HideTimebar(GUITimeBar);
		StartBattle();
		ShowPhaseHint(GUIEnemyPhaseHint);
        audio.PlayOneShot(a_WaveAlert);
		m_gameM.PlayMusic(a_EnemyPhaseMusic, 1f);
        ShowWave(GUIWave);
	}

    /// <summary>
    /// Sets the index directly. StartBattle adds one before the wave is used, so the next battle
    /// runs wave + 1.
    /// </summary>
    public void SetEnemyWave(int wave)
	{
	    currentWave = wave;
	}

    // This part need to set the enemy generation to the base, and make each wave seperate with next wave one
//		~please do not use the other one to generate the~
//		~monster, because we will set them as a child of~
//		~the level instead of the enemy node~
    public virtual void GenerateWave(int waveNum)
	{
		// waveNum must be a valid index into m_waveList.
		float[,] waveData = (float[,])m_waveList[waveNum];
		// Length counts every element, so Length / 3 is the number of rows. A wave with 4 rows has
		// Length 12: it spawns rows 0 to 3, and the call with spawnCounter 4 marks the wave done.
		if (spawnCounter < waveData.Length / 3)
		{
			// Example: the row {2, 0, 1.5} spawns enemies[1] at enemySpawnPoint[0], and the next
			// row waits 1.5 s.
			m_enemy = (GameObject)Instantiate(enemies[((int)waveData[spawnCounter, 0]) - 1], enemySpawnPoint[(int)waveData[spawnCounter, 1]].position, Quaternion.identity);
			
			AddEnemy();
	        isSpawn = false;
			spawnTime		= Time.time;
	        // Each row sets the wait that comes after it, not before it.
	        spawnDuration	= waveData[spawnCounter, 2];
			spawnCounter++;
		}
		else if (spawnCounter == waveData.Length / 3)
		{
			isGenerateAllEnemy = true;
	        spawnCounter = 0;
	        // Setting isSpawnFinish lets EnemyDetect end the wave once both side counts return to
	        // zero.
	        EnemySpawnFinish();
		}
	}

	/// <summary>
	/// Pauses the timer and spawning, zooms the camera on spawn point 1 and stops m_enemy, the most
	/// recently spawned enemy. It needs m_enemy to be set. Update calls FinishIntroduceEnemy once
	/// the camera follows the player.
	/// </summary>
	protected void IntroduceEnemy()
	{
        isInBattle = false;
        startCount = false;
		isStartIntroduce = true;
		m_camera.ZoomInTargetWithoutRevert(enemySpawnPoint[1], 1f);
		m_enemy.GetComponent<S_Enemy>().SetSpeed(0);
	}

	/// <summary>
	/// Undoes IntroduceEnemy and restores the enemy's speed. startCount is set to true whatever it
	/// was before.
	/// </summary>
	protected void FinishIntroduceEnemy()
	{
		isInBattle = true;
		isStartIntroduce = false;
        startCount = true;
        m_enemy.GetComponent<S_Enemy>().ResetSpeed();
	}

    // start battle
    public void StartBattle()
    {
        // currentWave starts at -1, so the first call lands on 0.
        currentWave++;

		if (currentWave == 0)	// middle boss died
		{
			// If the dialog manager is on dialog 49, one more dialog plays before FinishDialog
			// closes it.
			if (m_dialogM.GetDialogNum() == 49)	// trap Tutorial dialog
			{
				m_dialogM.PlayNextDialog();
			}
			m_dialogM.FinishDialog();
		}

        // Reopens spawning for the new wave; Update picks this up on the next frame.
        isInBattle = true;
        isGenerateAllEnemy = false;
    }

    /// <summary>
    /// Empty hook. EnemyDetect calls it with the wave just cleared, before the player phase
    /// restarts; subclasses override it.
    /// </summary>
    public virtual void CheckAfterWave(int wave)
	{}

    // add the the detector
    private void AddEnemy()
    {
        // identify whether the enemy is created from the right side or left side
        float tempPosition = m_enemy.transform.position.x;
        // An enemy spawned exactly at the base's x counts as right-side and walks left. Both
        // branches pass 1 because EnemyDetect works out the side from the position itself.
        if (tempPosition >= m_currentTargetX)
        {
            // right side, move to left
            m_enemy.GetComponent<S_Enemy>().SetDirection(-1);
            EnemyDetect(tempPosition, 1);
        }
        else
        {
            // left side, move to right
            m_enemy.GetComponent<S_Enemy>().SetDirection(1);
            EnemyDetect(tempPosition, 1);
        }
    }

    // when we generate finish all monster
    public void EnemySpawnFinish()
    {
        isSpawnFinish = true;
    }

	/// <summary>
	/// Adds amount to the side count chosen from enemyPosition; ties go to the right. A positive
	/// amount can raise alarms and a negative one can lower them.
	/// </summary>
	public void EnemyDetect(float enemyPosition, int amount)
    {
        // add
        if (enemyPosition >= m_currentTargetX)
        {
            enemyFromRight += amount;
        }
        else if (enemyPosition <= m_currentTargetX)
        {
            enemyFromLeft += amount;
        }
        
        if (amount > 0)
        {
            // Alarm tiers appear at counts 1, 5 and 10 and flash. Right-side tiers step one unit
            // further left each time; left-side tiers step one unit right. Thresholds are compared
            // with ==, so an alarm changes only on the call that lands the count on it.
            if (enemyFromRight == 1)
            {
                GUIRightAlarm1.transform.localPosition = new Vector3(0, 0, 0);
                GUIRightAlarm1.GetComponent<S_GUIFlash>().StartFlash();
            }
            else if (enemyFromRight == 5)
            {
                GUIRightAlarm2.transform.localPosition = new Vector3(-1, 0, 0);
                GUIRightAlarm2.GetComponent<S_GUIFlash>().StartFlash();
            }
            else if (enemyFromRight == 10)
            {
                GUIRightAlarm3.transform.localPosition = new Vector3(-2, 0, 0);
                GUIRightAlarm3.GetComponent<S_GUIFlash>().StartFlash();
            }

            if (enemyFromLeft == 1)
            {
                GUILeftAlarm1.transform.localPosition = new Vector3(0, 0, 0);
                GUILeftAlarm1.GetComponent<S_GUIFlash>().StartFlash();
            }
            else if (enemyFromLeft == 5)
            {
                GUILeftAlarm2.transform.localPosition = new Vector3(1, 0, 0);
                GUILeftAlarm2.GetComponent<S_GUIFlash>().StartFlash();
            }
            else if (enemyFromLeft == 10)
            {
                GUILeftAlarm3.transform.localPosition = new Vector3(2, 0, 0);
                GUILeftAlarm3.GetComponent<S_GUIFlash>().StartFlash();
            }
        }
        else if (amount < 0)
        {
            // Hide thresholds sit one below the show thresholds (0, 4 and 9). For example, a right
            // count falling from 5 to 4 hides only the second right alarm, by moving it to
            // outScreenPoint.
            if (enemyFromRight == 0)
            {
                GUIRightAlarm1.transform.localPosition = outScreenPoint;
                GUIRightAlarm1.GetComponent<S_GUIFlash>().StopFlash();
            }
            else if (enemyFromRight == 4)
            {
                GUIRightAlarm2.transform.localPosition = outScreenPoint;
                GUIRightAlarm2.GetComponent<S_GUIFlash>().StopFlash();
            }
            else if (enemyFromRight == 9)
            {
                GUIRightAlarm3.transform.localPosition = outScreenPoint;
                GUIRightAlarm3.GetComponent<S_GUIFlash>().StopFlash();
            }

            if (enemyFromLeft == 0)
            {
                GUILeftAlarm1.transform.localPosition = outScreenPoint;
                GUILeftAlarm1.GetComponent<S_GUIFlash>().StopFlash();
            }
            else if (enemyFromLeft == 4)
            {
                GUILeftAlarm2.transform.localPosition = outScreenPoint;
                GUILeftAlarm2.GetComponent<S_GUIFlash>().StopFlash();
            }
            else if (enemyFromLeft == 9)
            {
                GUILeftAlarm3.transform.localPosition = outScreenPoint;
                GUILeftAlarm3.GetComponent<S_GUIFlash>().StopFlash();
            }
        }
        

        // if the last monster we kill, so make the countdown true
        // end of the countdown
        if (isSpawnFinish == true && enemyFromRight == 0 && enemyFromLeft == 0)
        {
            // This check runs on every call once spawning has finished. The hook sees the cleared
            // wave number, and countDown makes Update start the next player phase.
            CheckAfterWave(currentWave);
            isInBattle = false;
            countDown = true;
            isSpawnFinish = false;
        }
    }
    public void StartCountDown()
    {
        startCount = true;
    }
    public void StopCountDown()
    {
        startCount = false;
    }
    /// <summary>
    /// A shown GUI object sits at local z -1 and a hidden one at z -500; x and y are kept. The hint
    /// flashes while it is shown.
    /// </summary>
    public void ShowPhaseHint(GameObject phase)
    {
        phase.transform.localPosition = new Vector3(phase.transform.localPosition.x, phase.transform.localPosition.y, -1f);
        phase.GetComponent<S_GUIFlash>().StartFlash();
    }
    /// <summary>
    /// 1 picks the player hint and 2 the enemy hint; any other value does nothing.
    /// </summary>
    public void ShowPhaseHint(int phaseType)
    {
        GameObject phase = null;
        if (phaseType == 1)
        {
            phase = GUIPlayerPhaseHint;
        }
        else if (phaseType == 2)
        {
            phase = GUIEnemyPhaseHint;
        }

        if (phase != null)
        {
            phase.transform.localPosition = new Vector3(phase.transform.localPosition.x, phase.transform.localPosition.y, -1f);
            phase.GetComponent<S_GUIFlash>().StartFlash();
        }
    }
    public void HidePhaseHint(GameObject phase)
    {
        phase.transform.localPosition = new Vector3(phase.transform.localPosition.x, phase.transform.localPosition.y, -500f);
        phase.GetComponent<S_GUIFlash>().StopFlash();
    }
	public void ShowWave(GameObject wave)
    {
        // currentWave is 0-based, so the label shows one more: wave 0 reads as Wave 1.
        wave.GetComponent<TextMesh>().text = "Wave " + (currentWave + 1);
        wave.transform.localPosition = new Vector3(wave.transform.localPosition.x, wave.transform.localPosition.y, -1f);
    }
	public void HideWave(GameObject wave)
    {
        wave.transform.localPosition = new Vector3(wave.transform.localPosition.x, wave.transform.localPosition.y, -500f);
    }

	public void ShowTimebar(GameObject timebar)
    {
        timebar.transform.localPosition = new Vector3(timebar.transform.localPosition.x, timebar.transform.localPosition.y, -1f);
    }
	public void HideTimebar(GameObject timebar)
    {
        timebar.transform.localPosition = new Vector3(timebar.transform.localPosition.x, timebar.transform.localPosition.y, -500f);
    }
}
