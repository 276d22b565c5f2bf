/*
 * Keeps a pool of ten floating-text objects, created at Start under the runtime environment, and
 * shows each message by reusing an inactive one. TextList and textMeshPro are filled in the same
 * order, so index i in both lists refers to the same object.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class TextGenrater : MonoBehaviour
{
    [SerializeField] GameObject Textobj;
    GameObject _txt;
    public List<GameObject> TextList = new List<GameObject>();
    List<TextMeshPro> textMeshPro = new List<TextMeshPro>();

    Vector2 textAnimPos;
    void Start()
    {
        GenrateText();
    }

    /// <summary>
    /// Uses the first inactive pooled object. If all ten are active, the message is not shown, and
    /// nothing here deactivates an object afterwards.
    /// </summary>
    public void PlayTextAnimation( Vector2 _txtPos, string msg,Color color)
    {
        for (int i = 0; i < TextList.Count; i++)
        {
            if (!TextList[i].activeInHierarchy)
            {
                // Z is forced to 0 whatever the prefab's own depth.
                TextList[i].transform.position = new Vector3(_txtPos.x, _txtPos.y,0);
                textMeshPro[i].text = msg;
                textMeshPro[i].color = color;
                TextList[i].SetActive(true);
                break;
            }

        }
    }

    void GenrateText()
    {
        // Ten objects are created, which caps how many messages can be visible at once.
        for(int i=0;i<10;i++)
        {
            _txt = Instantiate(Textobj);
            _txt.transform.SetParent(GameManager.Inst.runtimeEnvironment.transform);
            _txt.transform.position = new Vector2(_txt.transform.position.x,_txt.transform.position.y);
            _txt.transform.localScale = new Vector2(1, 1); ;
            _txt.SetActive(false);
            TextList.Add(_txt.gameObject);
            textMeshPro.Add(_txt.GetComponent<TextMeshPro>());
        }
    }
}
