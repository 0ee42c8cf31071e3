/*
 * Edits championship options: whether to join, and a nickname of at most seven characters. Open
 * binds the checkbox and loads the stored state. Update filters the nickname every frame, and a
 * submit close sends it to the server.
 */
using UnityEngine;

public class UIPopupChampSetting : UIPopupBase
{
	public UICheckbox cbxOptionJoinChamp;
	public UIInput iptNickname;

	public UILabel[] lblChecks = new UILabel[7];
	
	string lastText = string.Empty;
	
	public UIPopupChampSetting()
	{
	}

	public void Open()
	{
		base.Open();

		gameObject.SetActive(true);
		
		UIEventListener.Get(cbxOptionJoinChamp.gameObject).onClick -= OnClickJoinChamp;
		UIEventListener.Get(cbxOptionJoinChamp.gameObject).onClick += OnClickJoinChamp;

		RefreshStatus();
	}

	void Update()
	{
		// Runs only when the text has changed since the last frame and is not empty. lastText is
		// stored after the rewrite, so the filtered result does not trigger the filter again.
		if (lastText != iptNickname.text && iptNickname.text.Length > 0)
		{
			int length_t = iptNickname.text.Length;
			
			// Capped at seven to match the seven labels in lblChecks. For example, "abcdefghi"
			// becomes "abcdefg".
			if ( length_t > 7 )
				length_t = 7;
			
			string result_t = string.Empty;
			
			for ( int index_t = 0; index_t < lblChecks.Length; ++index_t )
			{
				if ( index_t >= length_t )
				{
					lblChecks[index_t].text = string.Empty;
				}
				else
				{
					
					// Each character goes into its own label. A character whose label reports zero
					// width is left out of the rebuilt text.
					lblChecks[index_t].text = iptNickname.text.Substring(index_t, 1);
					
					if ( lblChecks[index_t].relativeSize.x > 0 )
						result_t += lblChecks[index_t].text;					
				}
			}
			
			iptNickname.text = result_t;
		}
		
		lastText = iptNickname.text;
	}
	
	public void RefreshStatus()
	{
		// The checkbox shows the inverse of the stored not-join flag.
		if (Options.GetInstance().GetNotJoinChamp())
		{
			cbxOptionJoinChamp.isChecked = false;
		}
		else
		{
			cbxOptionJoinChamp.isChecked = true;
		}

		if (lormevex.GAME_DATA.gameOptions != null && lormevex.GAME_DATA.gameOptions.ContainsKey("NICKNAME"))
		{
			iptNickname.text = lormevex.GAME_DATA.gameOptions["NICKNAME"];
		}
		else
		{
			iptNickname.text = string.Empty;
		}
	}

	void OnClickJoinChamp(GameObject go)
	{
		if (cbxOptionJoinChamp.isChecked)
		{
			Options.GetInstance().SetNotJoinChamp(false, true);
		}
		else
		{
			Options.GetInstance().SetNotJoinChamp(true, true);
		}
	}

	public override void CloseEvent_Submit()
	{
		NetworkManager.GetInstance().SendChangeChampOptions(iptNickname.text);
	}

}
