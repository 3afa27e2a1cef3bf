/*
 * Keeps the player's PlayerData in a binary file in the app's persistent data folder. Awake builds
 * the path, keeps the first instance across scene loads and destroys later copies, then calls
 * CreateSave, which seeds the file from the bundled "database" resource only when no file exists
 * yet. Save then overwrites the whole file with the given data, and Load reads it back or returns
 * null when the file is missing.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager instance;
    public PlayerData playerData;

    PlayerData dataResources;

    string path;

    private void Awake()
    {
        path = Application.persistentDataPath +"/"+ Application.identifier + ".txt";
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // CreateSave also runs on a copy that is about to be destroyed, but it returns early once
        // the file exists.
        CreateSave();
    }

    public PlayerData LoadDataResources()
    {
        TextAsset asset = Resources.Load("database") as TextAsset;
        Stream s = new MemoryStream(asset.bytes);
        var formatter = new BinaryFormatter();
        dataResources = formatter.Deserialize(s) as PlayerData;
        return dataResources;
    }

    public void CreateSave()
    {
        if (File.Exists(path))
        {
            return;
        }
        else
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream file = new FileStream(path, FileMode.Create);

            binaryFormatter.Serialize(file, LoadDataResources());
            file.Close();

            Debug.Log("File created");
        }
    }


    public void Save(PlayerData data)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        // File.Create truncates an existing file, so each save replaces the previous contents
        // entirely.
        FileStream file = File.Create(path);

        formatter.Serialize(file, data);
        file.Close();
    }

    public PlayerData Load()
    {
        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream file = File.Open(path, FileMode.Open);

            PlayerData data = (PlayerData)binaryFormatter.Deserialize(file);
            file.Close();
            return data;
        }
        else
        {
            Debug.Log("No file is Saved");
            return null;
        }
    }
}
