// Stand-in for the asset-store SoundManager package (not the package itself), written from the
// game's callers: no sound, only state. A capped effect plays one at a time for each cap id.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
	static Dictionary<string, float> busyUntil = new Dictionary<string, float>();

	public static AudioClip Load(string name)
	{
		return Resources.Load(name) as AudioClip;
	}

	public static void PlayCappedSFX(AudioClip clip, string capId, float volume, float pitch, Vector3 position)
	{
		float until;
		if (clip == null || (busyUntil.TryGetValue(capId, out until) && Time.time < until)) return;
		busyUntil[capId] = Time.time + clip.length;
	}
}
