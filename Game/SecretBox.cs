/*
 * Shows one reward slot of a box. Init hides every reward panel and the image, shows and enables
 * the button, and clears the labels. OpenBox and SetReward then hide the button. SetReward turns
 * on the single panel named by the reward key with an "xN" count, or, for a string starting with
 * "http", downloads and shows a 150x150 image. SetReward only switches panels on, so Init must run
 * before each new reward or earlier panels stay visible.
 */
using System;
using lormevex;
using JsonFx.Json;

using UnityEngine;

public class SecretBox : MonoBehaviour
{
    public UISprite pnlItemAllSet;

    public UISprite pnlItem0;
    public UISprite pnlItem1;
    public UISprite pnlItem2;
    public UISprite pnlItem3;

    public UISprite pnlIcp0;
    public UISprite pnlIcp1;

    public UISprite pnlPet;
    public UISprite pnlPetPremium;

    public UISprite pnlShoes;
    public UISprite pnlMoney;
    public UISprite pnlGold;

    public UISprite pnlSelect;

    public UIButton btn;
    public UILabel lblCP;
    public UILabel lblRewardQuentity;

    public AdvertisementImageDownLoader image;

    public ParticleSystem particle_pop;

    public void Init()
    {
        pnlItemAllSet.gameObject.SetActive(false);

        pnlItem0.gameObject.SetActive(false);
        pnlItem1.gameObject.SetActive(false);
        pnlItem2.gameObject.SetActive(false);
        pnlItem3.gameObject.SetActive(false);

        pnlIcp0.gameObject.SetActive(false);
        pnlIcp1.gameObject.SetActive(false);

        pnlPet.gameObject.SetActive(false);
        pnlPetPremium.gameObject.SetActive(false);

        pnlShoes.gameObject.SetActive(false);
        pnlMoney.gameObject.SetActive(false);
        pnlGold.gameObject.SetActive(false);

        image.gameObject.SetActive(false);
        pnlSelect.gameObject.SetActive(false);

        btn.gameObject.SetActive(true);
        btn.isEnabled = true;

        lblCP.text = "0";
        lblRewardQuentity.text = string.Empty;
    }

    public void SetCP(int cp_p)
    {
        lblCP.text = cp_p.ToString();
    }

    public void RemoveBtn()
    {
        btn.gameObject.SetActive(false);
    }

    public void OpenBox()
    {
        // Hides the button so the box cannot be opened a second time.
        RemoveBtn();

        particle_pop.Play();
        SoundManager.GetInstance().openBox.PlaySound(true, false);

        pnlSelect.gameObject.SetActive(true);
    }

    public void SetReward(string reward_p, bool isEnable_p)
    {
        RemoveBtn();

        // Splits "KEY:count", so "GOLD:500" gives ["GOLD", "500"]; a key with no colon keeps the
        // default count of 1.
        string[] _data = reward_p.Split(':');

        int _quentity = 1;
        // URLs also contain ':', so the "http" check stops the text after the scheme from being
        // read as a count.
        if ((_data.Length > 1) && (reward_p.Substring(0, 4) != "http"))
        {
            // If parsing fails, TryParse sets _quentity to 0, so "GOLD:abc" shows "x0".
            int.TryParse(_data[1], out _quentity);
        }

        lblRewardQuentity.text = "x" + _quentity;

        // For a URL, _data[0] is the scheme text ("http" or "https"), which matches no case and
        // falls through to default.
        switch (_data[0])
        {
            case "ITEMFULLSET":
                pnlItemAllSet.gameObject.SetActive(true);
                break;

            case "MONEY":
                pnlMoney.gameObject.SetActive(true);
                break;

            case "LIFE":
                pnlShoes.gameObject.SetActive(true);
                break;

            case "GOLD":
                pnlGold.gameObject.SetActive(true);
                break;

            case "ITEM0":
                pnlItem0.gameObject.SetActive(true);
                break;

            case "ITEM1":
                pnlItem1.gameObject.SetActive(true);
                break;

            case "ITEM2":
                pnlItem2.gameObject.SetActive(true);
                break;

            case "ITEM3":
                pnlItem3.gameObject.SetActive(true);
                break;

            // The keys are one-based and the panels zero-based: ICP1 shows pnlIcp0 and ICP2 shows
            // pnlIcp1.
            case "ICP1":
                pnlIcp0.gameObject.SetActive(true);
                break;

            case "ICP2":
                pnlIcp1.gameObject.SetActive(true);
                break;

            case "PET":
                pnlPet.gameObject.SetActive(true);
                break;

            case "PRMPET":
                pnlPetPremium.gameObject.SetActive(true);
                break;

            default:
                // An unknown key that is not a URL shows no panel, only the count label.
                if (reward_p.Substring(0, 4) == "http")
                {
                    image.gameObject.SetActive(true);
                    image.init(reward_p, false);
                    image.down(reward_p);
                    image.SetSize(150, 150);
                }
                break;
        }
    }
}
