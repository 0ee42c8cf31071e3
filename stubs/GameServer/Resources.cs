// Stand-in for the game's resource site (the resUrl of the START reply), from which ResourceManager
// downloads: the version list, the map bundle, the tips bundle, and the art bundles and pictures
// the game asks for by name. The art is not here: a bundle or picture is a few placeholder bytes,
// as the engine stand-in gives blank placeholders for their contents.
using System.Collections.Generic;
using System.Text;

class Resources
{
	/// <summary>What a bundle or picture holds here.</summary>
	static byte[] placeholder = Encoding.ASCII.GetBytes("UnityWeb placeholder");
	/// <summary>A music bundle: its prefab is a sound the game plays (SoundObject on an AudioSource).</summary>
	static byte[] music = Encoding.ASCII.GetBytes("UnityWeb placeholder\ncomponents: AudioSource SoundObject");
	/// <summary>A pet's trail bundle (petsky00, petland00; not the trail objects petskyobj00): its prefab is
	/// a particle system (PetBase.LoadCompleteParticleTail).</summary>
	static byte[] trail = Encoding.ASCII.GetBytes("UnityWeb placeholder\ncomponents: ParticleSystem");

	/// <summary>The file at a path under /res/, or null when there is none.</summary>
	public byte[] Get(string path)
	{
		if (!path.StartsWith("/res/"))
			return null;
		string name = path.Substring(path.LastIndexOf('/') + 1);

		// versions_650.txt: one "KEY:version" per line. ResourceManager splits the list at '\r'
		// (after turning "\r\n" into '\r') and skips empty pieces; the lines are joined by "\r\n".
		if (name.StartsWith("versions_") && name.EndsWith(".txt"))
			return Encoding.UTF8.GetBytes(string.Join("\r\n", Lines(GameServer.ReadShipped("res.versions.txt"))));

		// policy1.txt, policy2.txt: the terms the title shows. SceneManager drops the first two
		// characters and reads the second as a marker ("J" asks for consent again).
		if (name == "policy1.txt" || name == "policy2.txt")
			return Encoding.UTF8.GetBytes(GameServer.ReadShipped("res." + name));

		// tip_<TIP>_a.unity3d: its text asset "tip_a" holds the tips, split at '|'. The bundle's
		// bytes here are that text.
		if (name.StartsWith("tip_") && name.EndsWith("_a.unity3d"))
			return Encoding.UTF8.GetBytes(string.Join("|", Lines(GameServer.ReadShipped("res.tips.txt"))));

		// The map bundle maps4pd_v<MAP>_a.unity3d (the game's map data is in its code), and the art:
		// characters, rides, pets, backgrounds, lands, monsters, music, pictures.
		if (name.StartsWith("bgm_") && name.EndsWith(".unity3d"))
			return music;
		if ((name.StartsWith("petsky") || name.StartsWith("petland")) && !name.Contains("obj") && name.EndsWith(".unity3d"))
			return trail;
		if (name.EndsWith(".unity3d") || name.EndsWith(".png") || name.EndsWith(".jpg"))
			return placeholder;
		return null;
	}

	/// <summary>The non-empty lines of a shipped text file; lines starting with '#' are comments.</summary>
	static string[] Lines(string text)
	{
		List<string> lines = new List<string>();
		foreach (string line in (text ?? string.Empty).Split('\n'))
		{
			string trimmed = line.Trim();
			if (trimmed.Length > 0 && !trimmed.StartsWith("#"))
				lines.Add(trimmed);
		}
		return lines.ToArray();
	}
}
