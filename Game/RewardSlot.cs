/*
 * Holds inspector references for a reward slot: chest, background and icon sprites, name and count
 * labels, and a particle effect.
 */
using UnityEngine;

public class RewardSlot : MonoBehaviour
{
    public UISprite pnlChest;
    public UISprite pnlBg;
    public UISprite pnlIcon;

    public UILabel lblName;
    public UILabel lblCnt;

    public ParticleSystem particle_mod;

}
