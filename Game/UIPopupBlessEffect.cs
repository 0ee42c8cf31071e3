/*
 * Plays a one-shot bless particle effect with a sound, then hides itself after 1.5 seconds.
 */
using UnityEngine;

public class UIPopupBlessEffect : MonoBehaviour 
{
	public ParticleSystem[] particles;
	public ParticleSystem particle;

	public void Awake()
	{
		for(int i=0;i<particles.Length;i++)
		{
			particles[i].gameObject.SetActive(false);
		}
	}

	public void EffectPlay()
	{
		gameObject.SetActive(true);
		// StartEffect runs after a short delay once the object is active.
		Invoke ("StartEffect", 0.01f);
	}

	public void StartEffect()
	{
		particle.gameObject.SetActive(true);
		particle.Stop ();
		particle.Play ();
		SoundManager.GetInstance().summon.PlaySound ();
		Invoke ("Close", 1.5f);
	}
	
	public void Close()
	{
		particle.gameObject.SetActive(false);
		particle.Stop ();
		gameObject.SetActive(false);
	}
}
