/*
 * Reads and writes the level number in an XML file under StreamingAssets and exposes itself
 * through the static S. Start loads the file and caches its first node, so LoadDataFromXml and
 * SaveToXml must run after Start. LoadDataFromXml copies the Level value into dataLevel and the
 * game manager, and SaveToXml writes dataLevel back and then switches scene.
 */
using System.Xml; 
using UnityEngine;

public class S_DataManager : MonoBehaviour {
	public static S_DataManager S;
	public XmlDocument xmlDoc = new XmlDocument();
	public int dataLevel;
	public bool isDataLoaded;
	
	S_GameManager m_gameM;
	
	string filePath;
	XmlNode root;
	
	// Use this for initialization
	void Awake () {
		S = this;
	}
	
	void Start () {
		m_gameM = S_GameManager.S;
		
		filePath = Application.dataPath + "/StreamingAssets/Datas/Data.xml";
		xmlDoc.Load(filePath);
		root = xmlDoc.FirstChild;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	
	public void LoadDataFromXml()
    {

        if (root != null)
        {

            foreach(XmlNode item in root.ChildNodes)
            {                  
                if (item.Name == "Level")
                {
                    // int.Parse throws on Level text that is not an integer, and isDataLoaded then
                    // stays unset.
                    dataLevel = int.Parse(item.InnerText);
                    m_gameM.gameLevel = int.Parse(item.InnerText);
                } else if (item.Name == "Controller"){
                   
                }

                
            }
        }
		
		// This is set even when root is null, so a true value does not mean a Level node was
		// found.
		isDataLoaded = true;
    }
	
	public void SaveToXml(){
		if (root != null){
			Debug.Log("Exist");
			foreach(XmlNode item in root.ChildNodes)
	        {
	            if (item.Name == "Level")
	            {
	                item.InnerText = ""+dataLevel+"";
	                Debug.Log(item.InnerText);
	            }
	        }
		}
		
		xmlDoc.Save(filePath);
		
		//Load Menu Scene
		Application.LoadLevel(1);
		

	}
	
}
