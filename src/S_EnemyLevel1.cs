/*
 * Builds the level-one enemy schedule on top of S_EnemyLevel. Start loads the enemy prefabs, finds
 * the spawn points and fills m_waveList with ten wave tables before handing over to the base
 * Start. GenerateWave adds enemy introductions to waves 2 and 3. CheckAfterWave decides what each
 * finished wave triggers: dialog, raising the Aegis, recording a save point or stopping the count.
 */
using UnityEngine;
using System.Collections;

public class S_EnemyLevel1 : S_EnemyLevel {

	float[,] wave;
	GameMessage message = null;
	GameObject aegisDust;

	public AudioClip a_Enemy2Showup;
	public AudioClip a_Enemy3Showup;

	// Use this for initialization
	protected override void Start () {
		GameObject spawningPointList = GameObject.Find("SpawningPointList");
		
		enemies = new GameObject[5];
		enemySpawnPoint = new Transform[4];
		
		enemies[0] = Resources.Load("R_Enemies/Enemy1_Attack") as GameObject;
		enemies[1] = Resources.Load("R_Enemies/Enemy2_Attack") as GameObject;
		enemies[2] = Resources.Load("R_Enemies/Enemy3_Attack") as GameObject;
		enemies[3] = Resources.Load("R_Enemies/Enemy1_2_Attack") as GameObject;
		
		for (int i = 0; i < enemySpawnPoint.Length; i++){
			// Looks up the children SpawningPoint1 to SpawningPoint4. SpawningPointList must exist
			// and be active, or GameObject.Find returns null and this line throws.
			enemySpawnPoint[i] = spawningPointList.transform.Find("SpawningPoint" + (i+1));
		}
		
		//Wave0
		wave = new float[,]{ 
			{1, 0, 8},
			{1, 1, 10},
			{1, 0, 2},
			{1, 0, 10},
			{1, 1, 2},
			{1, 1, 2},
			{1, 1, 10},
			{1, 0, 6},
			{1, 1, 0}
		};
		// Each wave is a three-column float table with one row per entry, read by the base class.
		// The order of the Add calls sets the wave number, so Wave0 is index 0 and Wave9 is index
		// 9.
		m_waveList.Add(wave);
		
		//Wave1
		wave = new float[,]{ 
			{1, 1, 2},
			{1, 1, 2},
			{1, 1, 10},
			{1, 0, 2},
			{1, 0, 2},
			{1, 0, 10},
			{1, 1, 1},
			{1, 1, 1},
			{1, 1, 8},
			{1, 0, 1},
			{1, 0, 1},
			{1, 0, 8},
			{4, 0, 0}
		};
		m_waveList.Add(wave);
		
		//Wave2
		wave = new float[,]{ 
			{2, 1, 8},
			{1, 1, 2},
			{1, 1, 2},
			{1, 1, 10},
			{1, 0, 2},
			{1, 0, 8},
			{4, 0, 10},
			{1, 1, 3},
			{4, 1, 9},
			{2, 1, 10},
			{2, 1, 0}
		};
		m_waveList.Add(wave);
		
		//Wave3
		wave = new float[,]{ 
			{3, 1, 6},
			{1, 1, 10},
			{1, 0, 2},
			{1, 0, 3},
			{1, 0, 4},
			{1, 0, 10},
			{1, 1, 3},
			{1, 0, 8},
			{4, 0, 10},
			{4, 0, 8},
			{4, 0, 12},
			{3, 1, 0}
		};
		m_waveList.Add(wave);
		
		//Wave4
		wave = new float[,]{ 
			{1, 1, 2},
			{1, 1, 4},
			{4, 1, 8},
			{3, 0, 15},
			{2, 0, 6},
			{1, 0, 2},
			{1, 0, 8},
			{1, 1, 2},
			{1, 1, 2},
			{4, 0, 8},
			{4, 0, 8},
			{1, 1, 2},
			{2, 1, 2},
			{4, 1, 0}
		};
		m_waveList.Add(wave);
		
		//Wave5
		wave = new float[,]{
			{1, 2, 3},
			{1, 2, 3},
			{1, 2, 10},
			{2, 0, 8},
			{1, 2, 3},
			{1, 0, 5},
			{2, 0, 15},
			{1, 3, 3},
			{1, 3, 3},
			{4, 3, 0},
			{3, 1, 6},
			{4, 3, 0}
		};
		m_waveList.Add(wave);
		
		//Wave6
		wave = new float[,]{ 
			{2, 1, 3},
			{2, 1, 3},
			{1, 3, 13},
			{1, 0, 2},
			{1, 0, 4},
			{1, 1, 2},
			{1, 1, 10},
			{4, 1, 10},
			{4, 1, 3},
			{1, 3, 5},
			{1, 0, 0},
			{1, 2, 6},
			{4, 0, 15},
			{3, 0, 0}
		};
		m_waveList.Add(wave);
		
		//Wave7
		wave = new float[,]{ 
			{3, 1, 12},
			{2, 1, 5},
			{1, 0, 5},
			{1, 2, 0},
			{2, 0, 7},
			{2, 0, 9},
			{2, 0, 7},
			{2, 1, 3},
			{3, 1, 10},
			{4, 3, 8},
			{4, 3, 15},
			{3, 0, 13},
			{4, 2, 2},
			{4, 2, 10},
			{4, 3, 8},
			{4, 3, 0}
		};
		m_waveList.Add(wave);
		
		//Wave8
		wave = new float[,]{
			{4, 1, 0},
			{1, 1, 0.5f},
			{4, 1, 0.5f},
			{1, 1, 0.5f},
			{4, 1, 0.5f},
			{1, 1, 0.5f},
			{4, 1, 0.5f},
			{1, 1, 16},
			{4, 0, 0.5f},
			{1, 0, 0.5f},
			{4, 0, 0.5f},
			{1, 0, 0.5f},
			{4, 0, 0.5f},
			{1, 0, 0.5f},
			{4, 0, 0.5f},
			{1, 0, 0.5f},
			{4, 0, 10},
			{4, 3, 0}
		};
		m_waveList.Add(wave);
		
		//Wave9
		wave = new float[,]{ 
			{2, 1, 4},
			{1, 1, 4},
			{2, 1, 12},
			{2, 0, 8},
			{1, 0, 0},
			{2, 0, 12},
			{3, 1, 12},
			{2, 0, 15},
			{1, 2, 8},
			{4, 1, 10},
			{4, 0, 10},
			{3, 2, 15},
			{3, 3, 0}
		};
		m_waveList.Add(wave);
		
		// Called last so the base Start sees the prefabs, spawn points and all ten waves already
		// in place.
		base.Start();
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	public override void GenerateWave(int waveNum){
		base.GenerateWave(waveNum);

		// spawnCounter is read after the base call, so the test sees the value the base
		// GenerateWave left.
		if (waveNum == 2 && spawnCounter == 1){
			IntroduceEnemy();
		} else if (waveNum == 3 && spawnCounter == 1){
			IntroduceEnemy();
		}
	}
	
	public override void CheckAfterWave(int wave){
		Debug.Log("End Wave" + wave);
		if (wave == 0){
			m_dialogM.PlayNextDialog();
		} else if (wave == 9){
			startCount = false;
			S_Aegis.S.Rise();
		} else if (wave %2 == 1){		//Odd
			S_Aegis.S.Rise();
			
			// Integer division maps odd waves to save points: wave 1 gives 2, 3 gives 3, 5 gives 4
			// and 7 gives 5. S_Level1.LoadLevel reverses this mapping when it resumes. Wave 9 is
			// caught by the branch above and records no save point.
			m_gameM.levelSavePoint = wave/2+2;
		}
		
		// This check runs after the chain above, so wave 5 still raises the Aegis and records save
		// point 4 before the count stops.
		if (wave == 5 && m_gameM.GetisInsameModeUnlock() == false){
			startCount = false;
		}
	}
	
	IEnumerator FinishGame(){
		// WaitForSeconds uses scaled time, and the wait only happens when this runs as a
		// coroutine.
		yield return new WaitForSeconds(8);
		m_dialogM.PlayNextDialog();
	}
}
