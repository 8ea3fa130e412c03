/*
 * Draws a bar quad spanning y=83 to 113 whose moving edge (vertices 0 and 1) slides one unit per
 * frame toward reachX, tinted through _EmisColor. SetMesh retargets the length and the colour.
 */
using UnityEngine;

public class Chart_BGM : MonoBehaviour {
	private Mesh mesh;
	private float bValue;
	private float rValue = 250;
	private float gValue = 250;
	private int reachX = 30;
    // Use this for initialization
    void Start () {
		mesh = new Mesh();
		
		Vector3[] vertices = new Vector3[4];
		Vector2[] uv = new Vector2[4];
		int[] triangles = new int[3 * 2];
		// Every corner starts at x=30, so the bar is zero-width until Update moves vertices 0 and
		// 1; vertices 2 and 3 stay fixed.
		vertices[0] = new Vector3(30f,83f,10f);
		vertices[1] = new Vector3(30f,113f,10f);
		vertices[2] = new Vector3(30f,113f,10f);
		vertices[3] = new Vector3(30f,83f,10f);
		uv[0] = new Vector2(0, 0f);
		uv[1] = new Vector2(0, 0);
		uv[2] = new Vector2(0, 0);
		uv[3] = new Vector2(0, 0);		
		triangles[0] = 2;
		triangles[1] = 1;
		triangles[2] = 0;
		triangles[3] = 0;
		triangles[4] = 3;
		triangles[5] = 2;
		mesh.vertices = vertices;
		mesh.uv = uv;		
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		GetComponent<MeshFilter>().sharedMesh = mesh;
		GetComponent<MeshFilter>().sharedMesh.name = "myMesh";
		
        // The 0–255 channels are scaled to 0–1, so the defaults of 250, 250 and 0 give about
        // (0.98, 0.98, 0).
        Color color = new Color(rValue / 255.0f, gValue / 255.0f, bValue / 255.0f, 1);
        this.gameObject.renderer.material.SetColor("_EmisColor",color);

    }
    // Update is called once per frame
	void Update () {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
        // The edge moves one whole unit per frame toward the int target, so it stops exactly on
        // it, for example 30 to 28 in two frames.
        if (vertices[0].x < reachX)
        {
            vertices[0].x++;
            vertices[1].x++;
        }
        else if(vertices[0].x >reachX)
		{
			vertices[0].x--;
            vertices[1].x--;
		}
		mesh.vertices = vertices;

	}

    /// <summary>
    /// Expects at least four values in this order: target x, red, green, blue (each on a 0–255
    /// scale).
    /// </summary>
    void SetMesh(int[] arg)
    {
        reachX = arg[0];
        rValue = arg[1];
        gValue = arg[2];
        bValue = arg[3];

        Color color = new Color(rValue / 255.0f, gValue / 255.0f, bValue / 255.0f, 1);
        this.gameObject.renderer.material.SetColor("_EmisColor",color);
    }
}
