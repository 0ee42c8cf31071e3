/*
 * Mailbox popup. Open hides all rows and asks the server for the message list, and RefreshMassage
 * later fills the grid with the messages returned. The receive-all button asks for confirmation
 * and then sends a receive request with "ALL". MessageData holds the fields of one message.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIPopupMessage : UIPopupBase {

	public UIButton btnReceiveAll;
	public listGrid messageListGrid;
	public UIDraggablePanel panel;

	public override void Open()
	{
		base.Open();
		gameObject.SetActive(true);
		
		for (int i = 0; i < messageListGrid.panels.Count; i++) {
			messageListGrid.panels[i].gameObject.SetActive(false);
		}
		
		NetworkManager.GetInstance().SendGetMessageList();
	}
	
	public void RefreshMassage(List<MessageData> list_p) {
		messageListGrid.gameObject.SetActive(true);
		// Rows beyond the message count are hidden, so no stale entries remain visible.
		for (int i = 0; i < messageListGrid.panels.Count; i++) {
			if (i < list_p.Count) {
				messageListGrid.panels[i].gameObject.SetActive(true);
			} else {
				messageListGrid.panels[i].gameObject.SetActive(false);
			}
		}
		
		
		List<object> list = new List<object>();
		for (int i = 0; i < list_p.Count; i++) {
			list.Add(list_p[i]);
		}
		
		messageListGrid.setData(list, true);
		panel.ResetPosition();
		
		// With no messages the button is disabled, and the click handler is attached only when
		// there are messages. Removing before adding keeps one subscription across refreshes.
		if (list_p.Count == 0) {
			btnReceiveAll.isEnabled = false;
		}
		else {
			btnReceiveAll.isEnabled = true;
			UIEventListener.Get(btnReceiveAll.gameObject).onClick -= OnReceiveAll;
			UIEventListener.Get(btnReceiveAll.gameObject).onClick += OnReceiveAll;
			
		}
	}
	
	void OnReceiveAll(GameObject go) {
		UISystemPopup.OpenPopup("", TextDatas.POPUP_MESSAGE_RECEIVE_ALL, "ok_cancel", ReceiveAll);
	}
	void ReceiveAll() {
		NetworkManager.GetInstance().SendReceiveShoes("ALL", false, null);
	}
}

public class MessageData {
	public string msgId;
	public string userId;
	public string type;
	public string message;
	public string name;
	public float delay;
	public string face_url;
}
