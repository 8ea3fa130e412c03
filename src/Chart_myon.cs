/*
 * Builds a two-triangle mesh from four points that all start at (0, -113). Over the first 10
 * Updates it pulls two of them apart into an open shape. Meanwhile all three color channels pulse
 * together on the material's emission color.
 */
using UnityEngine;

public class Chart_myon : MonoBehaviour {
	/*
	 * 変数
	 */
	Mesh mesh; // Meshクラスの宣言
	int deformationTime = 0; // 変形が停止するまでの時間
	int discolorationTime = -50; // 変色停止するまでの時間
	float rValue = 71f; // 色の変化
	float gValue = 234f; // 色の変化
	float bValue = 126f; // 色の変化
	
	void Start () {
		// Meshを作成
		mesh = new Mesh();
		
		// 頂点、UV座標、面を作成
		Vector3[] vertices = new Vector3[4];
		//カメラと同じ向きのイメージを張り付ける
		vertices[0] = new Vector3(0f, -113, 10f);
		vertices[1] = new Vector3(0f, -113, 10f);
		vertices[2] = new Vector3(0f, -113, 10f);
		vertices[3] = new Vector3(0f, -113, 10f);
		
		Vector2[] uv = new Vector2[4];
		uv[0] = new Vector2(0, 0);
		uv[1] = new Vector2(0, 0);
		uv[2] = new Vector2(0, 0);
		uv[3] = new Vector2(0, 0);
		
		int[] triangles = new int[6];
		//描画順を逆にしないと、正しく描画が行われない
		//1番目の三角形
		triangles[0] = 2;
		triangles[1] = 1;
		triangles[2] = 0;
		//2番目の三角形
		triangles[3] = 0;
		triangles[4] = 3;
		triangles[5] = 2;
		
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		
		//メッシュの法線と境界値を再計算
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		//作成したメッシュをMeshFilterにアタッチする
		GetComponent<MeshFilter>().sharedMesh = mesh;
		
		//判りやすいように、作成したメッシュに名前を設定
		GetComponent<MeshFilter>().sharedMesh.name = "myMesh";
	}
	
	void Update () {
		//MeshFilterから頂点情報（vertices）を取り出す
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		// Mesh.vertices returns a copy, so the edits only apply once the array is assigned back at
		// the end of Update.
		Vector3[] vertices = mesh.vertices;
		// Vertex 0 never moves, so after 10 frames it coincides with vertex 3 at (0, -113). Vertex
		// 1 ends at (40, -163) and vertex 2 at (-40, -163).
		if(deformationTime < 10) { // 変形が停止するまでループ
			vertices[0].y += 0;
			vertices[1].x += 4;
			vertices[1].y -= 5;
			vertices[2].x -= 4;
			vertices[2].y -= 5;
			deformationTime++;
		}

		// Each channel dims by 50 over 50 frames, to (21, 184, 76), then climbs back. The else
		// branch restores the exact start color and restarts the 101-frame cycle.
		if(discolorationTime < 0) { // 変色が停止するまでループ
			// 黒にする
			rValue -= 1;
			gValue -= 1;
			bValue -= 1;
			discolorationTime++;

		} else if(discolorationTime < 50) { // 変色が停止するまでループ
			// 明るくする
			rValue += 1;
			gValue += 1;
			bValue += 1;
			discolorationTime++;

		} else {
			rValue =  71;
			gValue =  234;
			bValue = 126;
			discolorationTime = -50;
		}
		
		// メッシュのフレームの色を変更
		Color color = new Color(rValue / 255, gValue / 255, bValue / 255, 1);
		GetComponent<Renderer>().material.SetColor("_EmisColor", color);
		
		mesh.vertices = vertices;
	}
}
