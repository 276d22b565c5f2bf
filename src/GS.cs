/*
 * Requests the "controls" path under BaseUrl when OnSubmit is called, then prints the response
 * text, any error, and the integer at data.monkey_data.coins in the parsed JSON. DontDestroyOnLoad
 * keeps the object, and with it a running request coroutine, across scene loads.
 */
using System.Collections;
using UnityEngine;
using SimpleJSON;
public class GS : MonoBehaviour
{
    internal string BaseUrl = "backend.example:5000/api/v1/admin/";
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    public void OnSubmit()
    {
        WWWForm form = new WWWForm();
        StartCoroutine(RespHandler(form));
    }
    IEnumerator RespHandler(WWWForm form)
    {
        
        WWW www = new WWW(BaseUrl + "controls");

        yield return www;
        print("RespHandler->" + www.text);
        if (!string.IsNullOrEmpty(www.error))
            print(www.error);
        else
        {
            yield return new WaitForEndOfFrame();
            print(www.text);
            JSONNode statementNode = SimpleJSON.JSON.Parse(www.text);
            print(statementNode["data"]["monkey_data"]["coins"].AsInt);

        }
        // Reached on both the error and success paths once the response is handled.
        www.Dispose();
    }
}
