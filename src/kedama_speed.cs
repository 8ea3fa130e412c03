/*
 * Holds the shared horizontal speed and the bounce speed for each size, with the same values as
 * the constants in the kedama classes.
 */
using UnityEngine;

public class kedama_speed : MonoBehaviour {

	/// <summary>
	/// This is the same 1.2 as the X_SPEED in each kedama class shown.
	/// </summary>
	public const float KEDAMA_X_SPEED = 1.2f;
	public const float KEDAMA_50_Y_SPEED = 5.5f;
	public const float KEDAMA_100_Y_SPEED = 6f;
	public const float KEDAMA_150_Y_SPEED = 6.5f;
	public const float KEDAMA_200_Y_SPEED = 7f;
	public const float KEDAMA_250_Y_SPEED = 7.5f;
}
