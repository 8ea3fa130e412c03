using UnityEngine;

/// <summary>
/// Moves its object along a Bezier curve through the control points its scene sets, in its
/// parent's space (localPosition), taking moveTime seconds from the first point to the last. It
/// moves only while the move flag is on, then stays at the last point.
/// </summary>
public class MyBezier : MonoBehaviour {
	
	/// <summary>
	/// Control points, first to last. The curve starts at the first point and ends at the last;
	/// the ones between pull it. At least one point is needed.
	/// </summary>
	public Vector2[] points;
	
	/// <summary>
	/// Seconds from the first point to the last.
	/// </summary>
	public float moveTime = 4f;
	
	/// <summary>
	/// Whether the object moves. setMove sets it; a scene sets it on for an object that moves from
	/// the start, such as the bos1..bos5 points of PopEnemyEX61 and PopEnemyEX612.
	/// </summary>
	public bool isMove;
	
	private float time;
	private bool moveEnd;
	
	void Update () {
		if (!isMove || moveEnd){
			return;
		}
		
		time += Time.deltaTime;
		float t = time / moveTime;
		if (t >= 1f){
			t = 1f;
			moveEnd = true;
		}
		
		// De Casteljau: each pass blends neighbouring points at t, until one point is left. The z
		// of the object is kept.
		Vector2[] p = (Vector2[])points.Clone();
		for (int n = p.Length - 1; n > 0; n--){
			for (int i = 0; i < n; i++){
				p[i] = p[i] + (p[i + 1] - p[i]) * t;
			}
		}
		transform.localPosition = new Vector3(p[0].x, p[0].y, transform.localPosition.z);
	}
	
	public void setMove(bool move){
		isMove = move;
	}
	
	/// <summary>
	/// Starts the curve again from the first point.
	/// </summary>
	public void resetTime(){
		time = 0;
		moveEnd = false;
	}
	
	/// <summary>
	/// True once the last point is reached, until resetTime.
	/// </summary>
	public bool getMoveEnd(){
		return moveEnd;
	}
}
