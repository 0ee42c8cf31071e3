/*
 * Shows a badge sprite on a shop entry. SetIcon stores the type, hides the sprite for NONE, and
 * otherwise shows it with the sprite for NEW, SALE or EVENT. SetTotalShopIcon switches to the sale
 * badge only while Shop.saleAll is set.
 */
using lormevex;
using UnityEngine;

public class Tag : MonoBehaviour
{
    public UISprite spIcon;

    #region

    private ICON_TYPE _iconType = ICON_TYPE.EVENT;

    #endregion

    #region

    public void SetScale(float x)
    {
        // Scales uniformly on all three axes, so SetScale(0.5f) gives (0.5, 0.5, 0.5).
        transform.localScale = Vector3.one * x;
    }

    public void SetTotalShopIcon()
    {
        if (Shop.saleAll)
        {
            this.SetIcon(ICON_TYPE.SALE);
        }
    }

    public void SetIcon(ICON_TYPE type)
    {
        _iconType = type;

        if (type == ICON_TYPE.NONE)
        {
            spIcon.gameObject.SetActive(false);
        }
        else
        {
            spIcon.gameObject.SetActive(true);

            // A type other than these three leaves the sprite active with its previous spriteName.
            switch (type)
            {
                case ICON_TYPE.NEW:
                    spIcon.spriteName = "icon_new";
                    break;

                case ICON_TYPE.SALE:
                    spIcon.spriteName = "icon_sale";
                    break;

                case ICON_TYPE.EVENT:
                    spIcon.spriteName = "icon_event";
                    break;
            }
        }
    }

    #endregion
}
