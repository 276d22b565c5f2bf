using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
/// <summary>
/// Stores Tags as JSON in highlightData.json under Application.dataPath; both methods share path
/// and jsonString.
/// </summary>
public static class HighlightData
{
    private static string path;
    private static string jsonString;
    /// <summary>
    /// Only fields present in the file are overwritten; if the file is missing, tags keep their
    /// current values.
    /// </summary>
    public static void Load(Tags tags)
    {
        path = Application.dataPath + "/highlightData.json";
        // Does the file exist?
        if (File.Exists(path))
        {
            // Read the entire file and save its contents.
            jsonString = File.ReadAllText(path);
            // Overwrite the given tags with the values from the json
            JsonUtility.FromJsonOverwrite(jsonString, tags);
        }
        else
        {
            Debug.Log("No file.");
        }
    }
    /// <summary>
    /// WriteAllText creates the file if needed and replaces any earlier contents.
    /// </summary>
    public static void Save(Tags tags)
    {
        path = Application.dataPath + "/highlightData.json";
        // Does the file exist?
        if (File.Exists(path))
        {
            // Serialize the object into JSON and save string.
            jsonString = JsonUtility.ToJson(tags);

            // Write JSON to file.
            File.WriteAllText(path, jsonString);
        }
        else
        {
            jsonString = JsonUtility.ToJson(tags);

            // Write JSON to file.
            File.WriteAllText(path, jsonString);
        }
    }
}
[System.Serializable]
public class Tags
{
    [SerializeField]
    public List<string> tagNames = new List<string>();

    [SerializeField]
    public List<Color> tagColors = new List<Color>();
    /// <summary>
    /// This field is public, so JsonUtility writes and reads it even without SerializeField.
    /// </summary>
    public List<int> instanceID = new List<int>();

}
