/*
 * Wraps an AudioSource for one-shot effects and background music. Static state is shared by every
 * instance: a short time gate for effects, and the last object that started BGM so that a new BGM
 * stops the old one.
 */
using UnityEngine;

public class SoundObject : MonoBehaviour
{
	static	public		float					limitPlayedTime = 0;	
	static	public		float					limitPlayedTimeDelay = 0.01f;
	static	public		SoundObject				lastBGM;
	
	public			AudioSource				audioSource;
	
	public			AudioClip				audioClip;
	
	void	Awake()
	{
		// A source assigned in the inspector is kept, and its clip is not re-read.
		if( audioSource != null )
			return;
		
		audioSource = GetComponentInChildren<AudioSource>();
		if( audioSource == null )
			audioSource = GetComponent<AudioSource>();
		
		audioClip = audioSource.clip;
	}
	
	public	void	PlaySound()
	{
		PlaySound( false, false );
	}
	
	public	void	PlaySound( bool useTimeDelay_p, bool loopValue = false )
	{
		if( Options.GetInstance().GetSoundVol() > 0 )
		{
			if( ( useTimeDelay_p == false ) || ( limitPlayedTime <= Time.time ) )
			{
				// Looping sounds use Play so that Stop can end them; others use PlayOneShot with
				// the cached clip.
				audioSource.loop = loopValue;
				if( loopValue )
					audioSource.Play();
				else
					audioSource.PlayOneShot( audioClip );
		
				// Every play moves the shared gate, even without the delay flag. A play at 5.000
				// makes any delayed request before 5.010 skip.
				limitPlayedTime = Time.time + limitPlayedTimeDelay;
			}
		}
	}
	
	public	void	PlayBGM()
	{
		// Resolves the source in case this runs before Awake.
		Awake();
		if( lastBGM != null )
			lastBGM.Stop();
		
		if( Options.GetInstance().GetBGMVol() > 0 )
		{
			audioSource.Stop();
			audioSource.loop = true;
			audioSource.Play();
		}
		
		// Recorded even when BGM volume is 0, so Resume can start it later.
		lastBGM = this;
	}
	
	public void Stop()
	{
		audioSource.Stop ();
	}
	
	public void Pause ()
	{
		audioSource.Pause ();
	}
	
	public void Resume ()
	{
		if( Options.GetInstance().GetBGMVol() > 0 )
			audioSource.Play ();
	}
}
