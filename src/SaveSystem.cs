/*
 * Writes the SaveData snapshot as JSON to one file under the persistent data path and reads it
 * back, returning null when that file is absent. IsFileDontCreate records whether the latest save
 * or load found a file.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public static class  SaveSystem 
{
    public static bool IsFileDontCreate = true; //Если удалили плеер.сейв , то грузить плеер здесь

    public static void SaveGame(shop sp, achivments ach, Player pl)
    {
        string path = Application.persistentDataPath + "/save.save";

        SaveData save = new SaveData(sp, ach, pl);

        // Overwrites any previous save in full.
        File.WriteAllText(path, JsonUtility.ToJson(save));
        IsFileDontCreate = false;
    }


    public static SaveData LoadData()
    {
        string path = Application.persistentDataPath + "/save.save";
        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);

            SaveData save = JsonUtility.FromJson<SaveData>(json);

            IsFileDontCreate = false;
            return save;
        }
        else
        {
            Debug.LogError("Не удалось найти файл в " + path);
            IsFileDontCreate = true;
            // Callers must handle null; Save.LoadSave returns early and keeps the scene's current
            // values.
            return null;
        }
    }

}
