using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ShopScrolling used to perform tasks related to the scrolling in Shop Screen.
/// </summary>
public class ShopScrolling : MonoBehaviour
{
    [SerializeField] private ScrollRect coinPos;
    [SerializeField] private Transform container;
    [SerializeField] private List<float> Product = new List<float>();

    public bool canSnap = false;
    private bool canScroll = true;

    private string previousScrollrect = "";
    [SerializeField] private Button btnLeft;
    [SerializeField] private Button btnRight;

    private ScrollRect rectPos;
    private int count = -1;

    private void Start()
    {
        Init(coinPos);
        StartCoroutine(SmoothScrollTo(rectPos.horizontalNormalizedPosition, 0, 0.2f));
    }

    public void OnEndDrag()
    {
        canSnap = true;
    }

    /// <summary>
    /// Initializes the parameters of scrollrect
    /// </summary>
    /// <param name="scrollrect"></param>
    public void Init(ScrollRect scrollrect)
    {
        previousScrollrect = scrollrect.name;
        // Init can be called again, so old snap points are dropped before recomputing.
        Product.Clear();//clear the list to avoid duplication

        rectPos = scrollrect;// set the scrollrect to class variable
        canScroll = true;// make the scrolling true

        for (int i = 0; i < container.childCount; i++)
        {
            // Snap points are spread so that the last three children share the final position,
            // e.g. 7 children give 0, 0.25, 0.5, 0.75, 1, 1.25, 1.5. With three or fewer children
            // the divisor is zero or negative.
            Product.Add((float)i / (container.childCount - 3f));
        }
    }

    private void Update()
    {
        //snap to the ui object in the list
        if (Mathf.Abs(rectPos.velocity.x) < 300 && canSnap)
        {
            // Cleared first so only one snap coroutine starts per drag.
            canSnap = false;
            StartCoroutine(SmoothScrollTo(rectPos.horizontalNormalizedPosition, ShopScrolling.Closest(Product, rectPos.horizontalNormalizedPosition), 0.2f));
        }
    }

    /// <summary>
    /// Find closest number using float type.
    /// </summary>
    /// <param name="coll">Collection</param>
    /// <param name="targetVal">Target Val</param>
    /// <returns></returns>
    public static float Closest(IEnumerable<float> coll, float targetVal)
    {
        float closest = float.PositiveInfinity;
        // Returns 0 when the collection is empty; on equal distances the earlier value wins.
        float closestVal = 0f;
        foreach (float val in coll)
        {
            float distance = Mathf.Abs(val - targetVal);
            if (distance < closest)
            {
                closestVal = val;
                closest = distance;
            }
        }
        return closestVal;
    }

    #region Buttons
    #region Right Left
    /// <summary>
    /// Shop move left button
    /// </summary>
    /// <param name="rect"></param>
    public void ShopBtnLeft(ScrollRect rect)
    {
        if (!canScroll)
            return;

        // The 0.05 and 0.95 margins match the end checks in SmoothScrollTo that disable the arrow
        // buttons.
        if (rect.horizontalNormalizedPosition > 0.05f)
        {
            rectPos = rect;

            // Moves one snap step, the same spacing as the points built in Init.
            StartCoroutine(SmoothScrollTo(rect.horizontalNormalizedPosition, rect.horizontalNormalizedPosition - (1f / (container.childCount - 3)), 0.2f));
        }
    }

    /// <summary>
    /// Shop move right button
    /// </summary>
    /// <param name="rect"></param>
    public void ShopBtnRight(ScrollRect rect)
    {
        if (!canScroll)
            return;

        if (rect.horizontalNormalizedPosition < 0.95f)
        {
            rectPos = rect;
            count++;

            StartCoroutine(SmoothScrollTo(rect.horizontalNormalizedPosition, rect.horizontalNormalizedPosition + (1f / (container.childCount - 3)), 0.2f));
        }
    }
    #endregion // Right Left
    #endregion // Buttons

    /// <summary>
    /// Smoothley move the shop screen object.
    /// </summary>
    /// <param name="fromVal">From Val</param>
    /// <param name="toVal">To Val</param>
    /// <param name="duration">Duration</param>
    /// <returns></returns>
	private IEnumerator SmoothScrollTo(float fromVal, float toVal, float duration)
	{
        // Arrow buttons are ignored while a scroll is running so steps do not stack from a
        // half-moved position.
        canScroll = false;
        float elapsed = 0f;

        while (elapsed <= duration)
        {
            // Lerp clamps the factor to 1, so overshooting elapsed still ends at toVal.
            rectPos.horizontalNormalizedPosition = Mathf.Lerp(fromVal, toVal, elapsed / duration);
            elapsed += Time.deltaTime;
            yield return null;
        }
        
        // Button states are chosen from the position reached in the last frame, before the final
        // snap to toVal below.
        if(rectPos.horizontalNormalizedPosition <= 0.05f)
        {
            btnLeft.interactable = false;
            btnRight.interactable = true;
        }
        else if(rectPos.horizontalNormalizedPosition >= 0.95f)
        {
            btnRight.interactable = false;
            btnLeft.interactable = true;
        }
        else
        {
            btnLeft.interactable = true;
            btnRight.interactable = true;
        }
        rectPos.horizontalNormalizedPosition = toVal;
        canScroll = true;
        yield return null;
	}
}
