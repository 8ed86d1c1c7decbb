/*
 * Chooses the writable data folder: the temporary cache path for the "zh_iap" SDK build, and the
 * persistent data path otherwise.
 */
using UnityEngine;

public class UpdateScene : MonoBehaviour
{
    public static string GetDataPath()
    {
        if (VersionDefine.sdkName == "zh_iap")
        {
            return Application.temporaryCachePath;
        }
        else
        {
            return Application.persistentDataPath;
        }
    }
}
