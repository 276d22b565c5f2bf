/*
 * Shows a strip of four level thumbnails (previous, current, next and the one after) and scrolls
 * it left when a level is completed. levelno indexes levelSprites and wraps at bgLength, while
 * PlayerProgress's Level supplies the numbers shown. _img and _tempLvlText are rotated views onto
 * img and txtDipsLevelNo, starting at offset token. After each scroll, the slot that moved off the
 * left becomes the new rightmost one. ChangeLevelView advances the counters, starts MoveToLeft,
 * raises OnChangeLevel, saves progress and submits the level to the leaderboards.
 */
using System;
using System.Collections.Generic;
using LS;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LSLevelScreenViewController : MonoBehaviour
{
	[SerializeField] int levelno;
	[SerializeField] private Sprite[] levelSprites;

	[SerializeField] private Image[] img;
	[SerializeField] private RectTransform[] levelImagePos;
	[SerializeField] private TextMeshProUGUI[] txtDipsLevelNo;

	private Image[] _img = new Image[4];
	private TextMeshProUGUI[] _tempLvlText = new TextMeshProUGUI[4];

	public static event Action<int> OnChangeLevel;
	
	private void Awake() {
		// Only the first four entries are used, so img and txtDipsLevelNo need at least four each.
		for (int i = 0; i < 4; i++) {
			_img[i] = img[i];
			_tempLvlText[i] = txtDipsLevelNo[i];
		}
	}

	private void Start()
	{
		tiemr = 1f;
		speed = 0.08f;
		bgLength = levelSprites.Length;
		SetStartLevelImage();
	}

	public void SetStartLevelImage()
	{
		levelno = PlayerProgress.Inst.Info.bgLevelNo;
		// Level 1 has no previous level, so the leftmost slot is hidden.
		if (PlayerProgress.Inst.Info.Level == 1) {
			_img[0].enabled = false;
		}
		_img[0].sprite = levelSprites[levelno == 0 ? bgLength - 1 : levelno - 1];
		_img[1].sprite = levelSprites[levelno == 0 ? 0 : levelno];
		_img[2].sprite = levelSprites[levelno == bgLength - 1 ? 0 : levelno + 1];
		// Indices wrap around the sprite list: with bgLength 5, levelno 4 gives previous 3,
		// current 4, next 0 and after 1; levelno 3 makes the fourth slot 0.
		_img[3].sprite = levelSprites[levelno < bgLength-2 ? levelno + 2 : levelno == bgLength-1 ? 1 : 0];
		_tempLvlText[0].text = PlayerProgress.Inst.Info.Level == 1 ? "" : (PlayerProgress.Inst.Info.Level - 1).ToString();
		_tempLvlText[1].text = PlayerProgress.Inst.Info.Level.ToString();
		_tempLvlText[2].text = (PlayerProgress.Inst.Info.Level + 1).ToString();
		_tempLvlText[3].text = (PlayerProgress.Inst.Info.Level + 2).ToString();
	}

	private int bgLength;

	public void ChangeLevelView()
	{
		levelno++;
		LSConfig.LEVEL++;
		PlayerProgress.Inst.Info.Level++;

		// Wraps back to the first background after the last sprite.
		if (levelno == bgLength)
		{
			levelno = 0;
		}
		StartCoroutine("MoveToLeft");
		// Subscribers receive the new sprite index, already wrapped.
		OnChangeLevel(levelno);
		PlayerProgress.Inst.Info.bgLevelNo = levelno;
		DiamondsEarningHandler.inst.LevelCompelet();
		LeaderBoardConfig();
	}

	/// <summary>
	/// tiemr runs from 1 to 2, so a scroll lasts about one second, and the MoveTowards step
	/// tiemr*speed grows from 0.08 to 0.16 units per frame.
	/// </summary>
	private float tiemr, speed;
	private int token = 0,counter=0;
	
	private System.Collections.IEnumerator MoveToLeft()
	{
		while (tiemr < 2f)
		{
			tiemr += Time.deltaTime;
			_img[0].transform.position = Vector2.MoveTowards(_img[0].transform.position, levelImagePos[0].position, tiemr * speed);
			_img[0].transform.localScale = Vector2.MoveTowards(_img[0].transform.localScale, new Vector2(0f, 0f), tiemr * speed);
			_img[1].transform.position = Vector2.MoveTowards(_img[1].transform.position, levelImagePos[1].position, tiemr * speed);
			_img[1].transform.localScale = Vector2.MoveTowards(_img[1].transform.localScale, new Vector2(1f, 1f), tiemr * speed);
			_img[2].transform.position = Vector2.MoveTowards(_img[2].transform.position, levelImagePos[2].position, tiemr * speed);
			_img[2].transform.localScale = Vector2.MoveTowards(_img[2].transform.localScale, new Vector2(1.2f, 1.2f), tiemr * speed);
			_img[3].transform.position = Vector2.MoveTowards(_img[3].transform.position, levelImagePos[3].position, tiemr * speed);
			_img[3].transform.localScale = Vector2.MoveTowards(_img[3].transform.localScale, new Vector2(1f, 1f), tiemr * 0.4f);
			yield return null;
		}
		tiemr = 1f;
		// The slot that shrank off the left jumps to the fifth, far-right position and shows the
		// level two ahead.
		_img[0].transform.position = levelImagePos[4].position;

		_img[0].sprite = levelSprites[levelno < bgLength-2 ? levelno + 2 : levelno == bgLength-1 ? 1 : 0];
		_tempLvlText[0].text = (PlayerProgress.Inst.Info.Level + 2).ToString();
		
		// The slot hidden at level 1 becomes visible again once the first scroll reaches level 2.
		if (PlayerProgress.Inst.Info.Level == 2) {
			_img[0].enabled = true;
		}
		token++;
		if (token == 4) {
			token = 0;
		}

		// Rebuilds the views starting at img[token], wrapping past the end: with token 1, i runs 0
		// to 3 over img 1, 2, 3, 0; with token 2, over 2, 3, 0, 1.
		counter = 0;
		for (int i = 0; i < 4; i++)
		{
			if (counter+token >= 4) {
				counter = token * -1;
			}
			_img[i] = img[token + counter];
			_tempLvlText[i] = txtDipsLevelNo[token + counter];
			counter++;
		}
	}

	private void LeaderBoardConfig()
	{
		FacebookLeaderBoard.Inst.SubmitScore((int) LSConfig.LEVEL);
		LeaderboardHandler.AddScoreToLeaderboard("YOUR_LEVEL_LEADERBOARD_ID",(int)LSConfig.LEVEL);
	}
}
