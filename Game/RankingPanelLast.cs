/*
 * Shows how many rankers the ranking manager currently holds, and opens the invite popup when the
 * invite button is clicked.
 */
using UnityEngine;

public class RankingPanelLast : MonoBehaviour
{

	public UILabel lblrank;
	public UIButton btnInvite;

	// Use this for initialization
	void Start ()
	{
		lblrank.text = RankingManager.GetInstance ().rankers.Count.ToString ();

		// Removing the handler before adding it leaves at most one copy of OnClickInvite on the
		// button's click listener.
		UIEventListener.Get (btnInvite.gameObject).onClick -= OnClickInvite;
		UIEventListener.Get (btnInvite.gameObject).onClick += OnClickInvite;
	}

	private void OnClickInvite (GameObject go)
	{
		UIManager.GetInstance ().popupInvite.Open ();
	}
}
