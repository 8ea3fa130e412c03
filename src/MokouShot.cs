/*
 * Moves a shot in a straight line at SPEED units per second, downward and to the side chosen by
 * isRight, and destroys it on touching a _bar or Youmu_Kengeki object.
 */
using UnityEngine;

public class MokouShot : MonoBehaviour
{

		private const float SPEED = 4.0f;
		private Vector2 direction;
		public bool isRight;
		private GameObject playerObj;

		// Use this for initialization
		void Start ()
		{
				float x = 0;
				if (isRight) {
						x = 0.5f;
				} else {
						x = -0.5f;
				}
				float y = -1f;
				// (±0.5, -1) normalizes to about (±0.447, -0.894), so each second it drifts 1.79
				// sideways and falls 3.58.
				direction = new Vector2 (x, y).normalized;
		}
	
		// Update is called once per frame
		void Update ()
		{
				Vector2 position = transform.position;
		
				// x, yすべて同じように動く
				position += direction * SPEED * Time.deltaTime;
		
				// 座標を更新
				transform.position = position;

		}

		void OnTriggerEnter2D (Collider2D c)
		{
				if (c.name.EndsWith("_bar")) {
						Destroy (gameObject);
				}
				
				if (c.name.StartsWith ("Youmu_Kengeki")) {
						Destroy (gameObject);
				}

		}

}
