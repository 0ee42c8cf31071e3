/*
 * Shows the player's pets on two buttons in the main screen. Those buttons open the pet change
 * popup, or a buy offer for a second pet slot. RefreshPetButtons decides by slot count which
 * button shows which pet. Update holds any shown sprite on its reset frame so it stays a still
 * picture.
 */
using UnityEngine;

public class UIPetSelectPanelInMain : MonoBehaviour
{
	public UIButton btnSub1;
	public UIButton btnSub2;
	public tk2dAnimatedSprite spritePetSub1;
	public tk2dAnimatedSprite spritePetSub2;
	public GameObject pnlUnselectedSub1;
	public GameObject pnlUnselectedSub2;
	
	public GameObject pnlBuyPetSlot;

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get( btnSub1.gameObject ).onClick += OnChangePet1;
		UIEventListener.Get( btnSub2.gameObject ).onClick += OnChangePet2;
	}

	void OnChangePet1( GameObject go )
	{
		UIManager.GetInstance().popupChangePet.Open();
	}
	
	void OnChangePet2( GameObject go )
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		// With only one slot, the second button offers a purchase, and confirming calls
		// SendAddPetSlot.
		if( player.totalPetSlot > 1 )
		{
			UIManager.GetInstance().popupChangePet.Open();
		}
		else
		{
			UISystemPopup.OpenPopup( string.Empty,
			                         string.Format( TextDatas.POPUP_BUY_PETSLOT, ShopDatas.GetInstance().petSlotPrice.ToString() ),
			                         "ok_cancel",
			                         NetworkManager.GetInstance().SendAddPetSlot );
		}
	}

	public void RefreshPetButtons()
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		// In single-slot mode the first button shows the pet and the second is replaced by the buy
		// panel.
		if( player.totalPetSlot == 1 )
		{
			if( player.pet == string.Empty )
			{
				spritePetSub1.gameObject.SetActive( false );
				pnlUnselectedSub1.gameObject.SetActive( true );
			}
			else{
				spritePetSub1.gameObject.SetActive( true );
				pnlUnselectedSub1.gameObject.SetActive( false );
				ResourceManager.GetInstance().GetPetSprite( player.petData.code, spritePetSub1, "run" );
				spritePetSub1.Play( "run" );
				spritePetSub1.StopAndResetFrame();
			}
			spritePetSub2.gameObject.SetActive( false );
			pnlUnselectedSub2.gameObject.SetActive( false );
			pnlBuyPetSlot.gameObject.SetActive( true );
		}
		else
		{
			pnlBuyPetSlot.gameObject.SetActive( false );
			// With two slots the buttons swap: the second button shows pet and the first shows
			// pet2.
			if( player.pet == string.Empty )
			{
				spritePetSub2.gameObject.SetActive( false );
				pnlUnselectedSub2.gameObject.SetActive( true );
			}
			else{
				spritePetSub2.gameObject.SetActive( true );
				pnlUnselectedSub2.gameObject.SetActive( false );
				ResourceManager.GetInstance().GetPetSprite( player.petData.code, spritePetSub2, "run" );
				spritePetSub2.Play( "run" );
				spritePetSub2.StopAndResetFrame();
			}
			
			if( player.pet2 == string.Empty )
			{
				spritePetSub1.gameObject.SetActive( false );
				pnlUnselectedSub1.gameObject.SetActive( true );
			}
			else
			{
				spritePetSub1.gameObject.SetActive( true );
				pnlUnselectedSub1.gameObject.SetActive( false );
				ResourceManager.GetInstance().GetPetSprite( player.petData2.code, spritePetSub1, "run" );
				spritePetSub1.Play( "run" );
				spritePetSub1.StopAndResetFrame();
			}
		}
	}
	
	void Update()
	{
		// Stopped every frame, so the "run" animation never advances.
		if( spritePetSub1.gameObject.activeSelf )
			spritePetSub1.StopAndResetFrame();
		
		if( spritePetSub2.gameObject.activeSelf )
			spritePetSub2.StopAndResetFrame();
	}
}
