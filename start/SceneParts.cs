// Stands in for parts of the scenes that the code reaches only through a plain object or a base class: the list rows (prefabs) with the values saved on them, where the lists sit, and panels that carry a component of their own.
using UnityEngine;

namespace GameStart
{
	/// <summary>
	/// The code names a list's row only by the messages it sends to the clones (listGrid's setIndex,
	/// setData, setLoad; listGridNormal's setLoad; the mission table's SetMissionKey) or by a base
	/// class (TableSlot), and RankingPanel's layout by the type string saved on each list's row. The
	/// scene held these; here they are made where the engine's filling would otherwise put a blank
	/// object (the path of field names below a root), so that the filling finds and completes them.
	/// Likewise a panel the code only shows (a GameObject field) whose own component does the work.
	/// </summary>
	public static class SceneParts
	{
		/// <summary>Makes the parts below the play scene's roots (call after the roots are made).</summary>
		public static void Build()
		{
			At<MissionSlot>("UIManager/popupMission/m_MissionSlot");
			At<MissionSlot>("UIManager/popupMission/m_CompleteMissionSlot");

			// The achievement grid scrolls in the popup's draggable panel (the grid reads the panel
			// above it); its rows are the popup's two template slots, which it hides on each draw.
			UIPopupAchievement feats = At<UIPopupAchievement>("UIManager/popupAchievement");
			feats.draggablePanel = At<UIDraggablePanel>("UIManager/popupAchievement/draggablePanel");
			feats.clippingPanel = feats.draggablePanel.GetComponent<UIPanel>();
			feats.listGridNormal = At<listGridNormal>("UIManager/popupAchievement/draggablePanel/listGridNormal");
			feats.listGridNormal.content = At<AchievementSlot>("UIManager/popupAchievement/m_AchievementSlot").gameObject;
			feats.listGridNormal.content_collection = At<AchievementCollectionSlot>("UIManager/popupAchievement/m_AchievementCollectionSlot").gameObject;

			At<MessagePanel>("UIManager/popupMessage/messageListGrid/listItem");
			invite = Ranking("UIManager/popupInvite/inviteFriendListGrid/listItem", "INVITE");
			Ranking("UIManager/popupGiftList/giftFriendListGrid/listItem", "GIFT");
			Ranking("UIManager/popupLastRanking/lastRankingListGrid/listItem", "LASTRANKING");
			Ranking("UIManager/popupLastRanking/lastRankingChampGrid/listItem", "LASTRANKINGWR");
			Ranking("UIManager/popupShoesSendMulti/grid/listItem", "SHOESSEND");
			Ranking("UIManager/popupTop100/grid/listItem", "TOP100");
			Ranking("RankingManager/listGrid/listItem", "RANKING");
			Ranking("RankingManager/listGridWr/listItem", "RANKINGWR");

			// The payment choice is the system popup's panel pnlSelectPayment (unless the scene's
			// build already gave it).
			if (GameObject.Find("UISystemPopup").GetComponent<UISystemPopup>().pnlSelectPayment == null)
				At<UIPopupSelectPayment>("UISystemPopup/pnlSelectPayment");

			// A multi-invite slot is its own button (the click handler reads the slot from the
			// object it was given).
			UIPopupMultiInviteItem slot = At<UIPopupMultiInviteItem>("UISystemPopup/popupMultiInvite/Item");
			slot.btn = slot.gameObject.AddComponent<UIButton>();
		}

		static RankingPanel invite;

		/// <summary>What the rows show as saved, where the code shows it elsewhere (call after
		/// SavedState.Arrange): an invite row's button is the one its clicks reach.</summary>
		public static void Arrange()
		{
			if (invite != null)
				invite.shoesBtn.gameObject.SetActive(true);
		}

		static RankingPanel Ranking(string path, string type)
		{
			RankingPanel row = At<RankingPanel>(path);
			row.type = type;
			return row;
		}

		/// <summary>The component T on the object at path below a root, making the objects on the way
		/// and the component where they are missing.</summary>
		static T At<T>(string path) where T : Component
		{
			string[] names = path.Split('/');
			GameObject go = GameObject.Find(names[0]);
			for (int i = 1; i < names.Length; i++)
			{
				Transform child = go.transform.Find(names[i]);
				if (child == null)
				{
					child = new GameObject(names[i]).transform;
					child.SetParent(go.transform, false);
				}
				go = child.gameObject;
			}
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}
	}
}
