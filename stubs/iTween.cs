// A small working replacement for the outside iTween script (written here from how the game calls
// it): MoveTo slides an object's position to a point over game time, easing out.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from;
	Vector3 to;
	float seconds;
	float elapsed;

	/// <summary>Moves the target to the position over the seconds; a new MoveTo replaces a running one.</summary>
	public static void MoveTo(GameObject target, Vector3 position, float seconds)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			running.enabled = false;
			Destroy(running);
		}
		if (seconds <= 0)
		{
			target.transform.position = position;
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.seconds = seconds;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = Mathf.Clamp(elapsed / seconds, 0, 1);
		float eased = 1 - (1 - p) * (1 - p);
		transform.position = from + (to - from) * eased;
		if (p >= 1)
		{
			enabled = false;
			Destroy(this);
		}
	}
}
