// Stand-in for 2D Toolkit's tk2dSpriteAnimation (a prefab holding named clips) and
// tk2dSpriteAnimationClip. The art is not here: an animation loaded from a bundle or filled in as a
// placeholder holds no clips, and a clip is made, blank, the first time a sprite plays its name.
using System;
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips;

	/// <summary>The index of the clip of that name, or -1.</summary>
	internal int clipIndex(string name)
	{
		if (clips != null)
			for (int i = 0; i < clips.Length; i++)
				if (clips[i] != null && clips[i].name == name)
					return i;
		return -1;
	}

	/// <summary>The index of the clip of that name, adding a blank placeholder clip when there is none.</summary>
	internal int clipIdOrPlaceholder(string name)
	{
		int id = clipIndex(name);
		if (id >= 0)
			return id;
		tk2dSpriteAnimationClip[] grown = new tk2dSpriteAnimationClip[clips == null ? 1 : clips.Length + 1];
		if (clips != null)
			Array.Copy(clips, grown, clips.Length);
		grown[grown.Length - 1] = tk2dSpriteAnimationClip.Placeholder(name);
		clips = grown;
		return grown.Length - 1;
	}
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	/// <summary>Frames of a placeholder clip: enough for the run cycle's footsteps at frames 4 and 11.</summary>
	internal const int placeholderFrames = 12;

	/// <summary>Frames per second of a placeholder clip, until the game sets its own.</summary>
	internal const float placeholderFps = 15f;

	public string name;
	public float fps = placeholderFps;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public WrapMode wrapMode = WrapMode.Once;

	/// <summary>A blank clip of that name. The rule for which placeholder clips loop: the cycles the
	/// game shows without end loop — a name holding "run", "idle" or "boarding" (the runner's and the
	/// pets' run cycles, the boss's idle that BossClansAtk1Dash waits on to pass frame 1); every other
	/// clip is an action or an effect that plays once, stops on its last frame and calls the sprite's
	/// animationCompleteDelegate (Effect waits for it to stop playing, BossChamp's dash_back, land_up,
	/// wind_ready, wind_back and poison_back wait for the completion).</summary>
	internal static tk2dSpriteAnimationClip Placeholder(string name)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.frames = new tk2dSpriteAnimationFrame[placeholderFrames];
		for (int i = 0; i < clip.frames.Length; i++)
			clip.frames[i] = new tk2dSpriteAnimationFrame();
		bool cycle = name.Contains("run") || name.Contains("idle") || name.Contains("boarding");
		clip.wrapMode = cycle ? WrapMode.Loop : WrapMode.Once;
		return clip;
	}
}

/// <summary>One frame of a clip (a sprite of the collection; blank here).</summary>
public class tk2dSpriteAnimationFrame
{
}
