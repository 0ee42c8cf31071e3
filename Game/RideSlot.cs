/*
 * Models one selectable ride slot. It shows an icon chosen from an index code, a selection
 * highlight, and an "in progress" marker that also disables pressing the slot.
 */
using UnityEngine;


public class RideSlot : MonoBehaviour
{
	public UISprite pnlIcon;
	public UISprite pnlSelect;

	public UISprite pnlAdventure;
	public UILabel lblAdventure;

	public UIButton btn;

	public bool IsSelect;

	public bool IsIng;

	public string index = string.Empty;

	public void Awake()
	{
		IsSelect = false;
		IsIng = false;
	}

	public void SetData(string idx)
	{
		// A code shorter than four characters is ignored and index keeps its previous value.
		if (idx.Length < 4)
		{
			return;
		}

		index = idx;
		// The full code is kept in index, and the text after the first four characters picks the
		// sprite. "RIDE3" gives "ranking_btn_p3_e".
		idx = idx.Substring (4);
		pnlIcon.spriteName = string.Format ("ranking_btn_p{0}_e", idx);
	}

	public void SetIng(bool value)
	{
		IsIng = value;

		// While in progress, the scale effect and the button are disabled so the slot cannot be
		// pressed, and the adventure sprite and label are shown. Passing false re-enables both and
		// hides the marker.
		if (value) {

			if (this.gameObject.GetComponent<UIButtonScale>() != null)
			{
				this.gameObject.GetComponent<UIButtonScale>().enabled = false;
			}

			if (this.gameObject.GetComponent<UIButton>() != null)
			{
				this.gameObject.GetComponent<UIButton>().enabled = false;
			}

			pnlAdventure.alpha = 1f;
			lblAdventure.alpha = 1f;
		} else {

			if (this.gameObject.GetComponent<UIButtonScale>() != null)
			{
				this.gameObject.GetComponent<UIButtonScale>().enabled = true;
			}

			if (this.gameObject.GetComponent<UIButton>() != null)
			{
				this.gameObject.GetComponent<UIButton>().enabled = true;
			}

			pnlAdventure.alpha = 0f;
			lblAdventure.alpha = 0f;
		}
	}

	public void SetSelect(bool value)
	{		
		IsSelect = value;
		
		// The highlight is shown or hidden through its alpha, so the object stays active either
		// way.
		if (value) {	
			pnlSelect.alpha = 1f;
		} else {
			pnlSelect.alpha = 0f;
		}
	}
}
