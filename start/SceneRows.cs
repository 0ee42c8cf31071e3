// Stands in for the play scene's list rows (prefabs) and where its lists sit: which of the game's row components each template carries, with the values saved on it.
using System;
using UnityEngine;

namespace GameStart
{
	/// <summary>
	/// The code names a list's row only by the messages it sends to the clones (listGrid's setIndex,
	/// setData, setLoad; listGridNormal's setLoad; the mission table's SetMissionKey) or by a base
	/// class (TableSlot), and RankingPanel's layout by the type string saved on each list's row. The
	/// scene held these; here they are made where the engine's filling would otherwise put a blank
	/// object (the path of field names below a root), so that the filling finds and completes them.
	/// </summary>
	public static class SceneRows
	{
		/// <summary>Makes the rows below the scene's roots (call after the roots are made).</summary>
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
			Ranking("UIManager/popupInvite/inviteFriendListGrid/listItem", "INVITE");
			Ranking("UIManager/popupGiftList/giftFriendListGrid/listItem", "GIFT");
			Ranking("UIManager/popupLastRanking/lastRankingListGrid/listItem", "LASTRANKING");
			Ranking("UIManager/popupLastRanking/lastRankingChampGrid/listItem", "LASTRANKINGWR");
			Ranking("UIManager/popupShoesSendMulti/grid/listItem", "SHOESSEND");
			Ranking("UIManager/popupTop100/grid/listItem", "TOP100");
			Ranking("RankingManager/listGrid/listItem", "RANKING");
			Ranking("RankingManager/listGridWr/listItem", "RANKINGWR");
		}

		static void Ranking(string path, string type)
		{
			At<RankingPanel>(path).type = type;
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
