/*
 * Reads the bundled "database" TextAsset from Resources, deserializes it into PlayerData and
 * caches the result in data; the `as` cast leaves data null if the stored object is another type.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class DataManagerResources : MonoBehaviour
{
    public static DataManagerResources instance;
    public PlayerData data;
    public void Awake()
    {
        instance = this;
    }

 public PlayerData LoadData()
    {
        TextAsset asset = Resources.Load("database") as TextAsset;
        Stream s = new MemoryStream(asset.bytes);
        var formatter = new BinaryFormatter();
        data = formatter.Deserialize(s) as PlayerData;
        return data;
    }
}
