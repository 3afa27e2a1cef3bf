/*
 * Saves and loads InputSaveScript records as binary files at paths the caller supplies. The first
 * instance survives scene loads and later copies are destroyed; its public data field is what
 * CreateSave writes and what LoadSave replaces.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class VehicleInputDataManager : MonoBehaviour
{
    public static VehicleInputDataManager instance;
    public InputSaveScript data;
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    public void CreateSave(string path)
    {
        // An existing file is left as it is, so this only seeds a file that is missing.
        if (File.Exists(path))
        {
            return;
        }
        else
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream file = new FileStream(path, FileMode.Create);

            binaryFormatter.Serialize(file, data);
            file.Close();

            Debug.Log("File created");
        }
    }

    public InputSaveScript LoadSave(string path)
    {
        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream file = File.Open(path, FileMode.Open);

            data = (InputSaveScript)binaryFormatter.Deserialize(file);
            file.Close();

            return data;
        }
        else
        {
            Debug.Log("No file is Saved");
            // Callers get null when the file is missing.
            return null;
        }
    }

    /// <summary>
    /// The data parameter hides the field, so this writes the argument and leaves the field
    /// unchanged.
    /// </summary>
    public void SaveData(string path,InputSaveScript data)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        FileStream file = File.Create(path);

        formatter.Serialize(file, data);
        file.Close();
    }
}
