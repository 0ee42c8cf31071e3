/*
 * Lets the player choose a clan: each select button's name holds its index, a confirmation popup
 * names the clan, and on confirmation the choice is sent to the server and the popup closes. Open
 * also shows the random-join bonus amount from gameGuideImgInfo.
 */
using UnityEngine;

using lormevex;

public class UIPopupClansSelect : MonoBehaviour {
	
	public UIButton[] ButtonSelect;
	public UIButton ButtonClose;

	public UILabel lblComment;
	public UILabel lblMagic;

	int selIdx = 0;
	
	// Use this for initialization
	void Start () {
		for(int i = 0; i < ButtonSelect.Length; ++i) {
			UIEventListener.Get (ButtonSelect [i].gameObject).onClick = OnClickSelect;
		}
		
		UIEventListener.Get(ButtonClose.gameObject).onClick = OnClickClose;
	}
	
	public void Open() {
		gameObject.SetActive (true);

		// Falls back to 20 when no TB_RANDOM_BENEFIT entry exists, writing the default into the
		// shared dictionary.
		if(!lormevex.Shop.gameGuideImgInfo.ContainsKey("TB_RANDOM_BENEFIT")) 
			lormevex.Shop.gameGuideImgInfo["TB_RANDOM_BENEFIT"] = "20";
		lblMagic.text = "x" + lormevex.Shop.gameGuideImgInfo["TB_RANDOM_BENEFIT"];
		lblComment.text = string.Format("[F5C26C][FFFFFF]진영선택[-]은 매 주 [FFFFFF]금요일[-]에만 가능합니다.([FFFFFF]토요일[-]~[FFFFFF]목요일[-]에는 [FFFFFF]자동배치[-])\n" + 
		                                "가입한 진영은 매 주 금요일~목요일 [FF9600](최대 7일)[-] 동안 유지 됩니다.\n" +
		                                "[FFFFFF]랜덤가입[-]을 선택하면 [FFFFFF]추가보상[-]을 [FFFFFF]획득[-] 할 수 있습니다.[FF9600](마법의 가루 {0}개)[-][-]", lormevex.Shop.gameGuideImgInfo["TB_RANDOM_BENEFIT"]);
	}

	void OnClickSelect(GameObject go) {
		// Characters from index 3 on are parsed and 1 added, so a 3-character prefix followed by
		// "0" picks clan 1; selIdx indexes CLANS_NAMES and is sent as the clan id.
		selIdx = int.Parse (go.name.Substring (3)) + 1;

		UISystemPopup.OpenPopup (string.Empty, string.Format("[{0}]\n\n정말로 가입 하시겠습니까?", TextDatas.GetInstance().CLANS_NAMES[selIdx]), "ok_cancel", OnClickSelectComplete);
	}

	public void OnClickSelectComplete() {
		// Sends the selIdx stored by the last button click, then closes without waiting for a
		// reply.
		NetworkManager.GetInstance ().SendClansChoose (selIdx.ToString ());

		OnClickClose (null);
	}

	void OnClickClose(GameObject go) {
		gameObject.SetActive (false);
	}
}
