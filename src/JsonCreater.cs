/*
 * Moves spin-wheel reward data between a serialized RemoteData field and a JSON file under
 * Resources. Start reads the file and overwrites data.spinInfo in place. Create copies each
 * entry's RewardType text into ItemName and writes the whole table back to the file.
 */
using UnityEngine;
using System.IO;

public class JsonCreater : MonoBehaviour
{
    string path;
    [SerializeField]
    RemoteData data;
    string JsonResult;

    void Start()
    {
        path = Application.dataPath + "/Resources/SeldeTroData/game_variable_api_files/cdn_files/SpinData.json";
        deserialize();
    }

    void Create()
    {
        // Reading index 0 first throws if the list is empty.
        print(data.spinInfo.SpinWheelData[0].RewardType.ToString());
        foreach(SpinWheelData ss in data.spinInfo.SpinWheelData)
        {
           ss.ItemName = ss.RewardType.ToString();
        }

        // The output is the whole table, {"SpinWheelData":[...]}, the form deserialize and the
        // remote config loader read.
        JsonResult = JsonUtility.ToJson(data.spinInfo);
        print(JsonResult);
        // FileMode.Create truncates an existing file, so old contents cannot linger past the new
        // text.
        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.Write(JsonResult);
            }
            fs.Close();
            fs.Dispose();
        }
        print("JSon Create Success.");
    }

    void deserialize() 
    {
        string json;
        // FileMode.Open throws if the file is missing, and nothing here catches it.
        using (FileStream fs = new FileStream(path, FileMode.Open)) 
        {
            using (StreamReader reader = new StreamReader(fs)) 
            {
                json = reader.ReadToEnd();
            }
                fs.Close();
                fs.Dispose();
        }
        print("Get SpinWheel Data : \n"+json);

        // Fields absent from the JSON keep their current serialized values.
        JsonUtility.FromJsonOverwrite(json, data.spinInfo);
    }
}
