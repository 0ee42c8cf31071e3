// Stand-in for 2D Toolkit's tk2dAnimatedSprite (1.x) with the game's own StartDownloadResource
// extension. Frames advance in Update at the clip's fps; a clip that plays once stops on its last
// frame and calls animationCompleteDelegate. The art is missing, so the clips are blank placeholders
// (see tk2dSpriteAnimationClip.Placeholder for which ones loop).
using System.Collections.Generic;
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	/// <summary>Called when a clip that plays once reaches its end.</summary>
	public AnimationCompleteDelegate animationCompleteDelegate;

	/// <summary>Animations loaded by StartDownloadResource, by bundle and asset (the engine's bundle cache).</summary>
	static Dictionary<string, tk2dSpriteAnimation> downloaded = new Dictionary<string, tk2dSpriteAnimation>();

	tk2dSpriteAnimation library;
	tk2dSpriteAnimation blank;
	tk2dSpriteAnimationClip clip;
	int currentClipId;
	int frame;
	float position;
	bool playing;

	/// <summary>The animation whose clips the sprite plays (set in the scene, or by the game).</summary>
	public tk2dSpriteAnimation anim
	{
		get { return library; }
		set { library = value; }
	}

	/// <summary>The index of the current clip in anim (0, the default clip, before any play).</summary>
	public int clipId
	{
		get { return currentClipId; }
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return clip; }
	}

	public bool Playing
	{
		get { return playing; }
	}

	/// <summary>The frame shown at the last step (the one GetCurrentFrame gives).</summary>
	public int previousFrame
	{
		get { return frame; }
	}

	public int GetCurrentFrame()
	{
		return frame;
	}

	public bool IsLastFrame()
	{
		return clip != null && frame == frameCount(clip) - 1;
	}

	public int GetClipIdByName(string name)
	{
		tk2dSpriteAnimation lib = library != null ? library : blank;
		return lib == null ? -1 : lib.clipIndex(name);
	}

	public void SetFPS(float fps)
	{
		if (clip != null)
			clip.fps = fps;
	}

	public float GetFPS()
	{
		return clip == null ? 0f : clip.fps;
	}

	/// <summary>Plays the current clip (or the default one) from its start.</summary>
	public void Play()
	{
		Play(0f);
	}

	public void Play(float clipStartTime)
	{
		tk2dSpriteAnimationClip c = clip;
		int id = currentClipId;
		if (c == null)
		{
			tk2dSpriteAnimation lib = library != null ? library : blank;
			if (lib == null || lib.clips == null || id < 0 || id >= lib.clips.Length || lib.clips[id] == null)
				return;
			c = lib.clips[id];
		}
		start(c, id, clipStartTime * c.fps);
	}

	/// <summary>Plays the clip of that name from its start; a clip already playing goes on as it is.
	/// A clip the animation does not hold is made as a blank placeholder.</summary>
	public void Play(string name)
	{
		if (name == null)
			return;
		int id = clipIdFor(name);
		tk2dSpriteAnimationClip c = playingLibrary().clips[id];
		if (c == clip && playing)
			return;
		start(c, id, 0f);
	}

	public void Play(string name, float clipStartTime)
	{
		if (name == null)
			return;
		int id = clipIdFor(name);
		tk2dSpriteAnimationClip c = playingLibrary().clips[id];
		start(c, id, clipStartTime * c.fps);
	}

	public void PlayFromFrame(int frame)
	{
		if (clip == null)
		{
			Play();
			if (clip == null)
				return;
		}
		start(clip, currentClipId, frame);
	}

	public void PlayFromFrame(string name, int frame)
	{
		if (name == null)
			return;
		int id = clipIdFor(name);
		start(playingLibrary().clips[id], id, frame);
	}

	public void Stop()
	{
		playing = false;
	}

	public void StopAndResetFrame()
	{
		playing = false;
		frame = 0;
		position = 0f;
	}

	/// <summary>The game's extension: loads the sprite's animation (asset assetName) from the bundle at
	/// url, at that version, and plays clipName from it. The engine stand-in downloads at once, so the
	/// animation is in place when this returns; if the download fails, the animation set before (the
	/// game's stand-in while loading) stays. name is the resource the game asked for (logged on failure).</summary>
	public void StartDownloadResource(string name, string url, int version, string assetName, string clipName)
	{
		string key = url + "|" + version + "|" + assetName;
		tk2dSpriteAnimation loaded;
		if (!downloaded.TryGetValue(key, out loaded) || loaded == null)
		{
			loaded = null;
			WWW www = WWW.LoadFromCacheOrDownload(url, version);
			if (www.error != null)
			{
				Debug.LogWarning("tk2dAnimatedSprite: resource " + name + " could not be loaded from " + url + ": " + www.error);
			}
			else
			{
				loaded = www.assetBundle.Load(assetName, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
				www.assetBundle.Unload(false);
				if (loaded != null)
					downloaded[key] = loaded;
			}
		}
		if (loaded != null)
			library = loaded;
		Play(clipName);
	}

	/// <summary>Frames step with Time.deltaTime at the clip's fps, but never more than one per Update,
	/// so a frame a caller waits for (GetCurrentFrame() == 1, IsLastFrame()) is never skipped.</summary>
	void Update()
	{
		if (!playing || clip == null)
			return;
		int count = frameCount(clip);
		float step = Time.deltaTime * clip.fps;
		if (step <= 0f)
			return;
		position += step;
		if (position >= frame + 2)
			position = frame + 1;
		int next = (int)position;
		if (next < count)
		{
			frame = next;
			return;
		}
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
		{
			position -= count;
			frame = (int)position;
			return;
		}
		frame = count - 1;
		position = frame;
		playing = false;
		if (animationCompleteDelegate != null)
			animationCompleteDelegate(this, currentClipId);
	}

	void start(tk2dSpriteAnimationClip c, int id, float at)
	{
		int count = frameCount(c);
		clip = c;
		currentClipId = id;
		playing = true;
		position = at < 0f ? 0f : at;
		if (c.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
			position %= count;
		else if (position > count - 1)
			position = count - 1;
		frame = (int)position;
	}

	int clipIdFor(string name)
	{
		return playingLibrary().clipIdOrPlaceholder(name);
	}

	/// <summary>anim, or for a sprite that has none, a blank animation of its own.</summary>
	tk2dSpriteAnimation playingLibrary()
	{
		if (library != null)
			return library;
		if (blank == null)
			blank = (tk2dSpriteAnimation)Placeholder.Make(name + " animation", typeof(tk2dSpriteAnimation));
		return blank;
	}

	static int frameCount(tk2dSpriteAnimationClip c)
	{
		return c.frames == null || c.frames.Length == 0 ? 1 : c.frames.Length;
	}
}
