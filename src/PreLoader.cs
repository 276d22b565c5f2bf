/*
 * Loading overlay that hides by scaling to zero and shows by scaling to one as its parent's last
 * child; while shown, Update spins the loader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour
{
    public static Preloader Inst;
    [SerializeField] private Transform loader;
    private bool isON;

    private void Awake()
    {
        Inst = this;
        transform.localScale = Vector3.zero;
    }

    internal void Show()
    {
        isON = true;
        transform.SetAsLastSibling();
        transform.localScale = Vector3.one;
    }
    internal void Hide()
    {
        isON = false;
        transform.localScale = Vector3.zero;
    }

    void Update()
    {
        if (isON)
        {
            // Turns 5 degrees per second about the forward axis.
            loader.Rotate(Vector3.forward, 5f * Time.deltaTime);
        }
    }
}
