/*
 * Tuning constants: the horizontal force and the per-size vertical jump forces that usagi feeds to
 * AddForce.
 */
using UnityEngine;

public class usagi_speed : MonoBehaviour {
	public const float USAGI_X_SPEED = 30f;
	public const float USAGI_50_Y_SPEED = 120f;
	public const float USAGI_100_Y_SPEED = 130f;
	public const float USAGI_150_Y_SPEED = 150f;
	public const float USAGI_200_Y_SPEED = 170f;
	public const float USAGI_250_Y_SPEED = 190f;
}
