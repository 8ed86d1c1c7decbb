/*
 * On Awake it destroys the NetControl and MasterEvent objects if found by name. It then calls
 * Destroy on ChatInput, SacrificeData, DuplicateWorldMap, DuplicateScenario and SocialData, and
 * logs a warning.
 */
using UnityEngine;

public class GameExit : MonoBehaviour
{
	void Awake () 
	{
        ClearData();
	}

    void Start()
    {
    }
	
    void Update()
    {
    }

    public static void DelObject(string name)
    {
        GameObject obj;
        
        obj = GameObject.Find(name);
        if (obj != null)
        {
            GameObject.Destroy(obj);
            obj = null;
        }
    }

    public static void ClearData()
    {
        DelObject("NetControl");
        DelObject("MasterEvent");
        ChatInput.Destroy();
        SacrificeData.Destroy();
        DuplicateWorldMap.Destroy();
        DuplicateScenario.Destroy();
        SocialData.Destroy();
        Debug.LogWarning("Exit.. & Cleard data");
    }
}
