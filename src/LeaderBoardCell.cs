/*
 * Fills one leaderboard row with a rank, a name, a formatted score and a picture downloaded by
 * IMGLoader. The download coroutine runs on this cell, so deactivating the cell stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using LS;
using TMPro;

public class LeaderBoardCell : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI txtIndex;
	[SerializeField] private IMGLoader imgLoader;
	[SerializeField] private TextMeshProUGUI txtName;
	[SerializeField] private TextMeshProUGUI txtValue;

	private LeaderboardDataItem item;
	
	void Start()
	{
		
	}
	
    public void SetUserInfo(int ind, LeaderboardDataItem _item)
    {
	    txtIndex.text = ind.ToString();
	    StartCoroutine(imgLoader.LoadIcon(_item.picture));
	    txtName.text = _item.name;
	    txtValue.text = GameManager.Inst.Formate(_item.point);
    }
}
