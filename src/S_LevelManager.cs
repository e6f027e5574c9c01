/*
 * On Start, registers the GUI with the game manager and enables an S_Level component on the same
 * object if one is attached.
 */
using UnityEngine;

public class S_LevelManager : MonoBehaviour {

    public static S_LevelManager S;
    private S_Level m_level;
    private S_GameManager m_gameM;

    private void Awake()
    {
        S = this;
    }

	// Use this for initialization
	void Start () {
        m_gameM = S_GameManager.S;
        m_gameM.AssignGUI();

        m_level = gameObject.GetComponent<S_Level>();
        if (m_level != null)
        {
            m_level.enabled = true;
        }

	}
	
}
