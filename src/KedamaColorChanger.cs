/*
 * Picks a kedama's sprite once, at start, from the object's name: the name is first matched
 * against a size prefix, then the letter right after the size chooses the colour sprite. Sizes 50
 * to 250 have six letters each; sizes 300 to 450 only have "s". A name that fits no size, or a
 * letter with no branch, leaves the renderer's sprite unchanged. Only prefixes are tested, so a
 * suffix such as the "(Clone)" that Unity adds on Instantiate does not matter.
 */
using UnityEngine;

public class KedamaColorChanger : MonoBehaviour {
	// Stg3 BossのKedama
	private const string BLUE = "b";
	/// <summary>
	/// Colour letters that follow the size number in an object name, as in "kedama_200y"; the
	/// branches in Start spell out the full prefixes.
	/// </summary>
	private const string GREEN = "g";
	private const string ORANGE = "o";
	private const string PINK = "p";
	private const string YELLOW = "y";
	private const string SUIKA = "s";

	// 雑魚キャラのKedama
	private const string KEDAMA_50 = "kedama_50";
	/// <summary>
	/// Checked after KEDAMA_50 has already failed. The order does not matter, because no size
	/// prefix starts another.
	/// </summary>
	private const string KEDAMA_100 = "kedama_100";
	private const string KEDAMA_150 = "kedama_150";
	private const string KEDAMA_200 = "kedama_200";
	private const string KEDAMA_250 = "kedama_250";
	/// <summary>
	/// Sizes from 300 up are the regular-enemy kedama and have only an "s" sprite.
	/// </summary>
	private const string KEDAMA_300 = "kedama_300";
	private const string KEDAMA_350 = "kedama_350";
	private const string KEDAMA_400 = "kedama_400";
	private const string KEDAMA_450 = "kedama_450";

	// Stg3 Boss
	public Sprite kedama_50b;
	/// <summary>
	/// Each sprite field is assigned in the inspector; if a matched field is left empty, the
	/// renderer is given no sprite and the kedama shows nothing.
	/// </summary>
	public Sprite kedama_50g;
	public Sprite kedama_50o;
	public Sprite kedama_50p;
	public Sprite kedama_50y;
	public Sprite kedama_50s;
	public Sprite kedama_100b;
	public Sprite kedama_100g;
	public Sprite kedama_100o;
	public Sprite kedama_100p;
	public Sprite kedama_100y;
	public Sprite kedama_100s;
	public Sprite kedama_150b;
	public Sprite kedama_150g;
	public Sprite kedama_150o;
	public Sprite kedama_150p;
	public Sprite kedama_150y;
	public Sprite kedama_150s;
	public Sprite kedama_200b;
	public Sprite kedama_200g;
	public Sprite kedama_200o;
	public Sprite kedama_200p;
	public Sprite kedama_200y;
	public Sprite kedama_200s;
	public Sprite kedama_250b;
	public Sprite kedama_250g;
	public Sprite kedama_250o;
	public Sprite kedama_250p;
	public Sprite kedama_250y;
	public Sprite kedama_250s;
	
	// 雑魚キャラ
	public Sprite kedama_300s;
	public Sprite kedama_350s;
	public Sprite kedama_400s;
	public Sprite kedama_450s;
	
	// Use this for initialization
	void Start () {
		// オブジェクト名
		string objectName = gameObject.name;
		// The object needs a SpriteRenderer, since every matched branch writes its sprite.
		SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();

		// Example: "kedama_150p(Clone)" fails the 50 and 100 tests and matches KEDAMA_150, then
		// fails the b, g and o tests and matches "kedama_150p", so it gets kedama_150p.
		if (objectName.StartsWith(KEDAMA_50)) {
			// Only one inner test can match, since each compares a different letter at the same
			// position after the size.
			if(objectName.StartsWith("kedama_50b")) {
				renderer.sprite = kedama_50b;
			} else if(objectName.StartsWith("kedama_50g")) {
				renderer.sprite = kedama_50g;
			} else if(objectName.StartsWith("kedama_50o")) {
				renderer.sprite = kedama_50o;
			} else if(objectName.StartsWith("kedama_50p")) {
				renderer.sprite = kedama_50p;
			} else if(objectName.StartsWith("kedama_50y")) {
				renderer.sprite = kedama_50y;
			} else if(objectName.StartsWith("kedama_50s")) {
				renderer.sprite = kedama_50s;
			}
		} else if (objectName.StartsWith(KEDAMA_100)) {
			if(objectName.StartsWith("kedama_100b")) {
				renderer.sprite = kedama_100b;
			} else if(objectName.StartsWith("kedama_100g")) {
				renderer.sprite = kedama_100g;
			} else if(objectName.StartsWith("kedama_100o")) {
				renderer.sprite = kedama_100o;
			} else if(objectName.StartsWith("kedama_100p")) {
				renderer.sprite = kedama_100p;
			} else if(objectName.StartsWith("kedama_100y")) {
				renderer.sprite = kedama_100y;
			} else if(objectName.StartsWith("kedama_100s")) {
				renderer.sprite = kedama_100s;
			}
		} else if (objectName.StartsWith(KEDAMA_150)) {
			if(objectName.StartsWith("kedama_150b")) {
				renderer.sprite = kedama_150b;
			} else if(objectName.StartsWith("kedama_150g")) {
				renderer.sprite = kedama_150g;
			} else if(objectName.StartsWith("kedama_150o")) {
				renderer.sprite = kedama_150o;
			} else if(objectName.StartsWith("kedama_150p")) {
				renderer.sprite = kedama_150p;
			} else if(objectName.StartsWith("kedama_150y")) {
				renderer.sprite = kedama_150y;
			} else if(objectName.StartsWith("kedama_150s")) {
				renderer.sprite = kedama_150s;
			}
		} else if (objectName.StartsWith(KEDAMA_200)) {
			if(objectName.StartsWith("kedama_200b")) {
				renderer.sprite = kedama_200b;
			} else if(objectName.StartsWith("kedama_200g")) {
				renderer.sprite = kedama_200g;
			} else if(objectName.StartsWith("kedama_200o")) {
				renderer.sprite = kedama_200o;
			} else if(objectName.StartsWith("kedama_200p")) {
				renderer.sprite = kedama_200p;
			} else if(objectName.StartsWith("kedama_200y")) {
				renderer.sprite = kedama_200y;
			} else if(objectName.StartsWith("kedama_200s")) {
				renderer.sprite = kedama_200s;
			}
		} else if (objectName.StartsWith(KEDAMA_250)) {
			if(objectName.StartsWith("kedama_250b")) {
				renderer.sprite = kedama_250b;
			} else if(objectName.StartsWith("kedama_250g")) {
				renderer.sprite = kedama_250g;
			} else if(objectName.StartsWith("kedama_250o")) {
				renderer.sprite = kedama_250o;
			} else if(objectName.StartsWith("kedama_250p")) {
				renderer.sprite = kedama_250p;
			} else if(objectName.StartsWith("kedama_250y")) {
				renderer.sprite = kedama_250y;
			} else if(objectName.StartsWith("kedama_250s")) {
				renderer.sprite = kedama_250s;
			}
		} else if (objectName.StartsWith(KEDAMA_300)) {
			// A name like "kedama_300b" enters this size branch but no inner one, so the sprite
			// stays as it was.
			if(objectName.StartsWith("kedama_300s")) {
				renderer.sprite = kedama_300s;
			}
		} else if (objectName.StartsWith(KEDAMA_350)) {
			if(objectName.StartsWith("kedama_350s")) {
				renderer.sprite = kedama_350s;
			}
		} else if (objectName.StartsWith(KEDAMA_400)) {
			if(objectName.StartsWith("kedama_400s")) {
				renderer.sprite = kedama_400s;
			}
		} else if (objectName.StartsWith(KEDAMA_450)) {
			// The last size tested; a name starting with "kedama_" followed by any other number
			// falls through every branch.
			if(objectName.StartsWith("kedama_450s")) {
				renderer.sprite = kedama_450s;
			}
		}
	}
}
