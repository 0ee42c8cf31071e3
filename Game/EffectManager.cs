// The run's effect switchboard: starts and stops the field objects' particles, runs the timed
// effects on field objects (the warning flash) and keeps the snow moving with the run.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton; GetInstance is null before Awake. Every particle started here is remembered,
/// so EndAllEffects can stop what a run left playing.
/// </summary>
public class EffectManager : MonoBehaviour
{
	public const string TYPE_FLASH = "type_flash";

	/// <summary>
	/// Seconds of each on or off step of the flash.
	/// </summary>
	private const float FLASH_INTERVAL = 0.1f;
	/// <summary>
	/// The share of its alpha a flashing object keeps in the off steps.
	/// </summary>
	private const float FLASH_ALPHA = 0.3f;
	/// <summary>
	/// The run speed the snow is made for: the first speed level of the run.
	/// </summary>
	private const float SNOW_BASE_SPEED = 1100f;

	private static EffectManager instance;

	public ParticleSystem snowEmitter;

	private class TimedEffect
	{
		public string type;
		public FieldObject target;
		public float startTime;
		public float endTime;
	}

	private readonly List<ParticleSystem> _playingParticles = new List<ParticleSystem>();
	private readonly List<TimedEffect> _effects = new List<TimedEffect>();

	public static EffectManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void StartParticle(ParticleSystem particle_p)
	{
		if (particle_p == null)
		{
			return;
		}
		particle_p.Play();
		if (_playingParticles.Contains(particle_p) == false)
		{
			_playingParticles.Add(particle_p);
		}
	}

	public void StopParticle(ParticleSystem particle_p)
	{
		if (particle_p == null)
		{
			return;
		}
		particle_p.Stop();
		_playingParticles.Remove(particle_p);
	}

	/// <summary>
	/// Runs a timed effect of that type on the target for sec_p seconds. type_flash makes the
	/// target's sprite blink; the target's own colour fields are left as they are.
	/// </summary>
	public void StartEffect(string type_p, FieldObject target_p, float sec_p)
	{
		if (target_p == null)
		{
			return;
		}
		if (type_p != TYPE_FLASH)
		{
			Debug.LogError("EffectManager.StartEffect: no effect of type " + type_p);
			return;
		}
		// A new flash on the same target replaces the running one.
		for (int i = _effects.Count - 1; i >= 0; i--)
		{
			if (_effects[i].type == type_p && _effects[i].target == target_p)
			{
				_effects.RemoveAt(i);
			}
		}
		TimedEffect effect = new TimedEffect();
		effect.type = type_p;
		effect.target = target_p;
		effect.startTime = Time.time;
		effect.endTime = Time.time + sec_p;
		_effects.Add(effect);
	}

	void Update()
	{
		for (int i = _effects.Count - 1; i >= 0; i--)
		{
			TimedEffect effect = _effects[i];
			if (effect.target == null)
			{
				_effects.RemoveAt(i);
				continue;
			}
			if (Time.time >= effect.endTime)
			{
				_effects.RemoveAt(i);
				EndEffect(effect);
				continue;
			}
			UpdateFlash(effect);
		}
	}

	private void UpdateFlash(TimedEffect effect_p)
	{
		FieldObject target = effect_p.target;
		if (target.ani == null)
		{
			return;
		}
		bool isOn = ((int)((Time.time - effect_p.startTime) / FLASH_INTERVAL)) % 2 == 0;
		target.ani.color = new Color(target.colorR, target.colorG, target.colorB, isOn ? target.colorA : target.colorA * FLASH_ALPHA);
	}

	/// <summary>
	/// The target gets back the colour its fields hold.
	/// </summary>
	private void EndEffect(TimedEffect effect_p)
	{
		if (effect_p.target != null)
		{
			effect_p.target.RenderColor(false);
		}
	}

	/// <summary>
	/// Ends the timed effects and stops every particle started here.
	/// </summary>
	public void EndAllEffects()
	{
		List<TimedEffect> effects = new List<TimedEffect>(_effects);
		_effects.Clear();
		foreach (TimedEffect effect in effects)
		{
			EndEffect(effect);
		}

		List<ParticleSystem> particles = new List<ParticleSystem>(_playingParticles);
		_playingParticles.Clear();
		foreach (ParticleSystem particle in particles)
		{
			if (particle != null)
			{
				particle.Stop();
			}
		}
	}

	/// <summary>
	/// The snow falls and drifts faster as the run goes faster: its playback follows the player's
	/// speed against the first speed level.
	/// </summary>
	public void RefreshSnowEmitterSpeed()
	{
		if (snowEmitter == null || Main.GetInstance() == null || Main.GetInstance().player == null)
		{
			return;
		}
		snowEmitter.playbackSpeed = Mathf.Max(0f, Main.GetInstance().player.speed) / SNOW_BASE_SPEED;
	}
}
