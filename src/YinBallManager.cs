using UnityEngine;

/// <summary>
/// Spins RollingObject clockwise at a frame-rate-independent 90 degrees per second.
/// </summary>
public class YinBallManager : MonoBehaviour {
    public GameObject RollingObject;

    // Update is called once per frame
	void Update () {
        RollingObject.transform.Rotate(new Vector3(0, 0, -90) * Time.deltaTime);
	}
}
