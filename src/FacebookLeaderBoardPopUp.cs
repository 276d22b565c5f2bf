/*
 * Shows a leaderboard popup with two tabs, friends and global. Each tab is a Canvas container of
 * LeaderBoardCell rows, and both share one ScrollRect. Opening always selects the friends tab, and
 * a reload event from LSEventManager selects the tab that matches the API type. Selecting a tab
 * swaps the scroll content and toggles the containers and tab buttons. It then rebuilds a list
 * from FacebookLeaderBoard.Inst if that list's change flag is set. Rows are created in LoadData
 * and removed by the two Clear methods.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using LS;
using UnityEngine;

public class FaceBookLeaderBoardPopUp : PopUpAnimation
{
    Canvas canvas;

    #region Private Variable
    [SerializeField] RectTransform content;
    [SerializeField] Button btnFriends, btnGloble;
    [SerializeField] LeaderBoardCell cellPrefab;
    /// <summary>
    /// Tabs are switched by enabling or disabling these Canvas components rather than their
    /// GameObjects, so rows under the hidden tab stay in place.
    /// </summary>
    [SerializeField] Canvas FriendsContainer, GlobleContainter;
    [SerializeField] ScrollRect scrollRect;

    //content holder for the rect transform position
    RectTransform friendRect, globleRect;

    /// <summary>
    /// Points at whichever FacebookLeaderBoard list LoadData is currently loading, and is
    /// reassigned on every call.
    /// </summary>
    List<LS.LeaderboardDataItem> fbItems;

    #endregion

    void OnEnable()
    {
        LSEventManager.OnOpenScreen += OpenScreen;
        LSEventManager.OnBackClicked += Back;
        LSEventManager.OnReloadFB_LeaderBoard += FB_Reload;
    }

    void OnDisable()
    {
        LSEventManager.OnOpenScreen -= OpenScreen;
        LSEventManager.OnBackClicked -= Back;
        LSEventManager.OnReloadFB_LeaderBoard -= FB_Reload;
    }

    private void Back(UIScreens scr)
    {
        if (scr != UIScreens.FBLeaderBoard)
            return;

        if (!canvas.enabled)
            return;

        CloseScreen();
    }

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
        // Cached so OnSelectLeaderBoard can give the ScrollRect the matching container as its
        // content.
        friendRect = FriendsContainer.transform.GetComponent<RectTransform>();
        globleRect = GlobleContainter.transform.GetComponent<RectTransform>();
    }

    void Start()
    {

    }

    /// <summary>
    /// Open the Screen and Scale-up animation
    /// </summary>
    private void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.FBLeaderBoard)
        {
            canvas.enabled = true;
            StartCoroutine("ScaleUp", content);
            OnSelectLeaderBoard(0);
        }
    }

    public void CloseScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        StartCoroutine(ScaleDown(content, canvas));
    }


    void FB_Reload(FacebookAPIType typ)
    {
        OnSelectLeaderBoard((typ == FacebookAPIType.Friends) ? 0 : 1);
    }

    public void OnSelectLeaderBoard(int sel)
    {
        // Any value other than 0 selects the global tab.
        scrollRect.content = (sel == 0) ? friendRect : globleRect;
        if (sel == 0)
        {
            btnFriends.interactable = false;
            btnGloble.interactable = true;
            FriendsContainer.enabled = true;
            GlobleContainter.enabled = false;
        }
        else
        {
            btnFriends.interactable = true;
            btnGloble.interactable = false;
            FriendsContainer.enabled = false;
            GlobleContainter.enabled = true;
        }

        // Only one list is rebuilt per call, and friends comes first. If both flags are set, the
        // global list waits for the next selection or reload.
        if (FacebookLeaderBoard.Inst.IsFriendsDataChange)
        {
            ClearFriendsList();
            LoadData(FacebookAPIType.Friends);
            FacebookLeaderBoard.Inst.IsFriendsDataChange = false;
        }
        else if (FacebookLeaderBoard.Inst.IsGlobleDataChange)
        {
            ClearGlobleList();
            LoadData(FacebookAPIType.Global);
            FacebookLeaderBoard.Inst.IsGlobleDataChange = false;
        }

    }

    void LoadData(FacebookAPIType apiType)
    {
        if (FacebookAPIType.Friends == apiType)
            fbItems = FacebookLeaderBoard.Inst.friendsLeaderboards;
        else
            fbItems = FacebookLeaderBoard.Inst.globalLeaderboard;

        print("FB Item Count : " + fbItems.Count);
        // Ranks start at 1 and follow the list order, so the first item is shown as rank 1, the
        // second as rank 2, and so on.
        int count = 1;
        foreach (LeaderboardDataItem items in fbItems)
        {
            // Each row is parented to the container of the list being loaded, whichever tab is
            // currently visible.
            LeaderBoardCell cell = Instantiate(cellPrefab, apiType == FacebookAPIType.Friends ? FriendsContainer.transform : GlobleContainter.transform);
            cell.SetUserInfo(count, items);

            count++;
        }
    }

    public void ClearFriendsList()
    {
        // Destroy takes effect at the end of the frame, so childCount does not drop during the
        // loop and every child is reached.
        for (int i = 0; i < FriendsContainer.transform.childCount; i++)
        {
            Destroy(FriendsContainer.transform.GetChild(i).gameObject);
        }
    }

    public void ClearGlobleList()
    {
        for (int i = 0; i < GlobleContainter.transform.childCount; i++)
        {
            Destroy(GlobleContainter.transform.GetChild(i).gameObject);
        }
    }
}
