/*
 * Shows one alert panel by scaling its transform to one and hides it by scaling to zero. Awake
 * publishes the latest instance in Inst. Normal and BuySuccess alerts close on their own after
 * three seconds.
 */
using LS;
using UnityEngine;
using UnityEngine.UI;

public class AlertBox : MonoBehaviour
{

    [SerializeField]
    Text titleTxt, msgTxt;
    Transform _trans;
    AlertType type;
    public static AlertBox Inst;
    void Awake()
    {
        Inst = this;
        _trans = transform;
    }

    internal void Show(AlertType typ, string title, string msg)
    {
        this.type = typ;
        titleTxt.text = title;
        msgTxt.text = msg;
        // An earlier alert's pending close would hide this one.
        CancelInvoke("Hide");
        if (typ == AlertType.BuySuccess || typ == AlertType.Normal)
        {
            Invoke("Hide", 3f);
        }
        // Visibility is set by scale alone, so the object stays active and the pending Invoke
        // keeps running.
        _trans.localScale = Vector3.one;
    }

    internal void Hide()
    {
        _trans.localScale = Vector3.zero;
    }
}
