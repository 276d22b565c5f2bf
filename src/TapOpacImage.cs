/*
 * Handles taps during the coin tutorial. ClickePlay tests a sphere of radius 0.05 at the pointer's
 * world point, collecting only a coin named TutorialCoin or hitting a coin box. rayzval is not
 * assigned here, so the test runs at z 0. OnDrawGizmos draws the same sphere in the editor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class TapOpacImage : MonoBehaviour
{
    [SerializeField] LayerMask layer;
    Vector2 pos;
    int i;
    float radius = 0.05f;
    float rayzval;
    RaycastHit hit;
    Collider[] h;
    void Start()
    {


    }
    public void ClickePlay()
    {
        pos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
        h = Physics.OverlapSphere(new Vector3(pos.x, pos.y, rayzval), radius);

        i = 0;
        if (h.Length != 0)
        {
            while (i < h.Length)
            {
                if (h[i].tag == "coin")
                {
                    // Other objects tagged coin are ignored here; only the tutorial coin runs both
                    // Play and TutorialCoinCollect.
                    if (h[i].transform.name == "TutorialCoin")
                    {
                        h[i].GetComponent<CoinCollectionAnimation>().Play();
                        h[i].GetComponent<CoinCollectionAnimation>().TutorialCoinCollect();
                        SoundManager.inst.Play_CoinCollect();
                    }

                }
                else if (h[i].tag == "CoinBox")
                {
                    h[i].GetComponent<FairryCoinBox>().OnHitCoinBox();

                }
                i++;
            }
        }
    }

    /// <summary>
    /// Reads the current mouse position on every gizmo draw, so the sphere follows the cursor in
    /// the scene view.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        pos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
        Gizmos.DrawWireSphere(new Vector3(pos.x, pos.y, rayzval), radius);
    }
}
