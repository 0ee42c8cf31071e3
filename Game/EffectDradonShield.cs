/*
 * One-shot burst shown at the player's position. Show resets it to full opacity and scale 1. Each
 * MoveAndUpdate grows the scale by 5 per second; above scale 2 the burst also fades by 5 alpha per
 * second. Growing takes about 0.2 seconds and fading about another 0.2, and once alpha drops below
 * 0, Init hides it again.
 */
using UnityEngine;

public class EffectDradonShield : FieldSprite
{
    private bool isShow = false;
	public void Init()
    {
        isShow = false;
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        isShow = true;
        this.gameObject.SetActive(true);
        x = Main.GetInstance().player.x;
        y = Main.GetInstance().player.y;        
        colorA = 1;     
        scaleX = scaleY = 1;
        RenderPosition();
        RenderColor();
        RenderScale();


    }
    public void MoveAndUpdate()
    {
        if (isShow == false)
        {
            return;
        }

        scaleX += 5 * Time.smoothDeltaTime;
        scaleY = scaleX;

        if (scaleX > 2)
        {
            colorA -= 5 * Time.smoothDeltaTime;
        }

        RenderColor();        
        RenderScale();
       
        if (colorA < 0)
        {
            Init();
        }
    }
}
