/*
 * Shows last week's ranking in two scrolling lists, a general list and a championship list, along
 * with the reward count and the player's current championship group. Open hides every row and
 * defers filling with a 0.01 second Invoke of the parameterless SetDrawList, which fills both
 * grids and resets their scroll. SetList prepares each user's option lists and assigns ranks
 * before passing the rows to the grid. refresh redraws without moving the scroll, and closing the
 * popup triggers ranking, advert and tutorial updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupLastRanking : UIPopupBase {
	public listGrid lastRankingListGrid;
	public listGrid lastRankingChampGrid;
	public UIDraggablePanel panel;
	public UIDraggablePanel panelChamp;
	public UILabel lblReward1, lblReward2, lblResult;
	public UISprite spReward1, spReward2;

	public void Open() {
		base.Open();
		gameObject.SetActive(true);
		// The second reward slot is hidden and blanked, so only the first one shows a count.
		spReward2.gameObject.SetActive(false);
		lblReward2.text = string.Empty;
		lblReward1.text = "x" +lormevex.GAME_DATA.wrRewardPoint;
		for (int i = 0; i < lastRankingListGrid.panels.Count; i++) {
			lastRankingListGrid.panels[i].gameObject.SetActive(false);
		}
		// Invoke finds the method by name, and this overload takes no arguments, so the call lands
		// on SetDrawList() and from there on SetDrawList(true).
		Invoke("SetDrawList", 0.01f);

		// Removing before adding keeps a single OnClose subscription when Open runs more than
		// once.
		OnCloseEvent -= OnClose;
		OnCloseEvent += OnClose;
	}
	void SetDrawList() {
		SetDrawList(true);
	}
	public void SetDrawList(bool isResetPos_p) {
		SetList(ref lastRankingListGrid, lormevex.GAME_DATA.getFriendLastRanking(), isResetPos_p);
		SetList(ref lastRankingChampGrid, lormevex.GAME_DATA.getFriendLastRankingWr(), isResetPos_p);
		if (isResetPos_p) {
			panel.ResetPosition();
			panelChamp.ResetPosition();
		}

		string group = null;
		// Maps the group code to display text. Any code other than T, L, S, A, B or C falls to the
		// sixth SHOES_GRADE entry.
		switch (lormevex.GAME_DATA.worldGroup)
		    {
		    case "T":
		      group = "Top100";break;
		    case "L":
		      group = TextDatas.SHOES_GRADE[0];break;
		    case "S":
		      group = TextDatas.SHOES_GRADE[1];break;
		    case "A":
		      group = TextDatas.SHOES_GRADE[2];break;
		    case "B":
		      group = TextDatas.SHOES_GRADE[3];break;
		    case "C":
		      group = TextDatas.SHOES_GRADE[4];break;
			default:
		      group = TextDatas.SHOES_GRADE[5];
			   break;
		    }

		// The group name is placed into the sentence inside NGUI color tags.
		lblResult.text = string.Format("이번 주 챔피언십 그룹은 [FDC31F][{0} 그룹][-] 입니다.", group);
	}
	/// <summary>
	/// Ranks follow list order, so the first user gets rank 1. myLastWeekOptsList is replaced with
	/// 30 empty strings on every call. weekOptionsList keeps its contents and is only created, with
	/// 30 empty strings, when it is null.
	/// </summary>
	private void SetList(ref listGrid valueGrid, List<lormevex.GameUser> fList, bool isResetPos_p) {
		for (int i = 0; i < fList.Count; i++) {
			fList[i].myLastWeekOptsList  = new List<string>();
			for (int j = 0; j < 30; j++) {
				fList[i].myLastWeekOptsList.Add(string.Empty);
			}
			
			if (fList[i].weekOptionsList == null) {
				fList[i].weekOptionsList = new List<string>();
				for (int j = 0; j < 30; j++) {
					fList[i].weekOptionsList.Add(string.Empty);
				}
			}
			fList[i].rank = i + 1;
			if (fList[i].myLastWeekOpts != null && fList[i].myLastWeekOpts != string.Empty) {
				// myLastWeekOpts is read as comma-separated key:value pairs. For example,
				// "C:5,CT:2" writes "5" to slot 0 and "2" to slot 8. Keys other than C, R, P, CT
				// and CG change nothing.
				string[] outer = (fList[i].myLastWeekOpts).Split(',');
				for (int j = 0; j < outer.Length; j++) {
					string[] inner = outer[j].Split (':');
					if (inner != null) {
						switch (inner[0]) {
						case "C":
							fList[i].weekOptionsList[0] = inner[1];
							break;
						case "R":
							fList[i].weekOptionsList[1] = inner[1];
							break;
						case "P":
							fList[i].weekOptionsList[2] = inner[1];
							break;
						case "CT":
							fList[i].weekOptionsList[8] = inner[1];
							break;
						case "CG":
							fList[i].weekOptionsList[9] = inner[1];
							break;
						
						}
					}
					
				}
			}
		}
		List<object> list = new List<object>();
		for (int i = 0; i < fList.Count; i++) {
			list.Add(fList[i]);
		}

		// Panels beyond the user count are hidden, so leftover rows from a longer list don't show.
		for (int i = 0; i < valueGrid.panels.Count; i++) {
			if (i < list.Count) {
				valueGrid.panels[i].gameObject.SetActive(true);
			} else {
				valueGrid.panels[i].gameObject.SetActive(false);
			}
		}
		valueGrid.setData(list, isResetPos_p);

	}
	public void refresh() { SetDrawList(false); }

	/// <summary>
	/// Passes to OpenTutorial whether the events viewer popup is currently active.
	/// </summary>
	void OnClose () {
		RankingManager.GetInstance().SetDrawRanking(true);
		UIManager.GetInstance().RefreshAdvertises();
		UISystemPopup.OpenTutorial(UIManager.GetInstance().popupEventsViewer.gameObject.activeSelf);
	}
}
