// A small working replacement for the outside CameraFade script (written here from how the game
// calls it): a full-screen colour fade kept over game time. Nothing is drawn; the alpha is kept.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	static CameraFade current;

	public Color colour;
	public bool isFadeIn;
	public float seconds;
	public float delay;
	/// <summary>The fade's cover: 1 hides the screen, 0 shows it.</summary>
	public float alpha;
	float elapsed;
	Action onEnd;
	bool ended;

	/// <summary>The running fade, or null once a scene load has ended it.</summary>
	public static CameraFade running { get { return current; } }

	public static void StartAlphaFade(Color colour, bool isFadeIn, float seconds, float delay)
	{
		StartAlphaFade(colour, isFadeIn, seconds, delay, null);
	}

	/// <summary>Fades in (1 → 0) or out (0 → 1) after the delay; a new call replaces a running fade.</summary>
	public static void StartAlphaFade(Color colour, bool isFadeIn, float seconds, float delay, Action onEnd)
	{
		if (current == null) current = new GameObject("CameraFade").AddComponent<CameraFade>();
		current.colour = colour;
		current.isFadeIn = isFadeIn;
		current.seconds = seconds;
		current.delay = delay;
		current.alpha = isFadeIn ? 1 : 0;
		current.elapsed = 0;
		current.onEnd = onEnd;
		current.ended = false;
	}

	void Update()
	{
		if (ended) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float progress = seconds <= 0 ? 1 : Mathf.Clamp((elapsed - delay) / seconds, 0, 1);
		alpha = isFadeIn ? 1 - progress : progress;
		if (progress < 1) return;
		ended = true;
		if (onEnd != null) onEnd();
	}
}
