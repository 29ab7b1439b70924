/*
 * Stores any JsonUtility-serialisable object as a JSON string in PlayerPrefs under the given key
 * and reads such a string back as PlayerJSonData.
 */
using UnityEngine;

public class DataSaver
{
    
    public static void saveData<T>(T dataToSave,string dataFileName)
    {
        string jsonData=JsonUtility.ToJson(dataToSave);

        
        try
        {
            PlayerPrefs.SetString(dataFileName, jsonData);
        }
        catch (System.Exception e)
        {
            // Failures are only logged, so callers are not told that the save did not happen.
            Debug.LogWarning("Json Kaydedilemedi. PlayerPrefs");
            Debug.LogWarning("Error: " + e.Message);
        }

    }

    public static PlayerJSonData loadData(string dataFileName)
    {
        if (PlayerPrefs.HasKey(dataFileName))
        {
            
            string jsonData = PlayerPrefs.GetString(dataFileName);
            PlayerJSonData returnData = JsonUtility.FromJson<PlayerJSonData>(jsonData);
            return returnData;
        }
        else
        {
            // A missing key yields null, which callers must handle.
            return null;
        }

    }
}
