/*
 * Builds a four-vertex, two-triangle mesh once in Start and gives it to the object's MeshFilter.
 * Each frame, Update drags vertex 0 for the first 20 frames only and endlessly pulses the red
 * channel of the material's "_EmisColor".
 */
using UnityEngine;

public class CharSelectManager2 : MonoBehaviour {

	private Mesh mesh;
	//変形の有無
	private int deformationTime = 0;
	//色の制御
	private float gValue = 0; 
	private float bValue = 0;
	/// <summary>
	/// Counts from -50 up to 50: negative values dim red, 0 to 49 brighten it, and 50 resets it, so
	/// one colour cycle spans 101 frames.
	/// </summary>
	private int discolorationTime = -50;
	private float rValue = 150; 
	// Use this for initialization
	void Start () {
		mesh = new Mesh();
		//頂点
		Vector3[] v = new Vector3[4];	
		//UV
		Vector2[] u = new Vector2[4];
		//ポリゴン
		int[] t = new int[6];
		
		//(z)がマイナスの場合にポリゴンが表示される。
		//Z-fightingの予防を兼ねて若干位置をずらしておく。
		v[0] = new Vector3(0, 0, 10);
		v[1] = new Vector3(-100, -100, 10);
		v[2] =		 new Vector3(100, -100, 10);
		v[3] =	 new Vector3(200, 100, 10);
		 
		//左上
		u[0] = new Vector2(0, 0f);
		//左下
		u[1] = new Vector2(0, 0f);
		//右下
		u[2] =		 new Vector2(0, 0f);
		//右上
		u[3] =	 new Vector2(0, 0f);
		
		
		  //0 3
		  //1 2
		t[0] = 2; t[1] = 1; t[2] = 0;
		// Triangles 2-1-0 and 0-3-2 share the 0-2 edge.
		t[3] = 0; t[4] = 3; t[5] = 2;
		  
		  
		mesh.vertices = v;
		mesh.uv = u;
		mesh.triangles = t;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		this.GetComponent<MeshFilter>().sharedMesh = mesh;
		this.GetComponent<MeshFilter>().sharedMesh.name = "myMesh";		  
	}
	
	// Update is called once per frame
	void Update () {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		// The vertex array is a copy, so the edits below take effect only when it is assigned back
		// at the end.
		Vector3[] vertices = mesh.vertices;
		
		// Vertex 0 moves 5 left and 5 up per frame, from (0,0) to (-100,100) after 20 frames, then
		// stays there.
		if(deformationTime < 20){
			vertices[0].x = vertices[0].x - 5;
			vertices[0].y = vertices[0].y + 5;
			deformationTime++;
		}
		
		if(discolorationTime < 0){
			
			rValue = rValue - 1;
			discolorationTime++;
			
		}else if(discolorationTime < 50){
			
			rValue = rValue + 1;
			discolorationTime++;
			
		}else{
			
			rValue = 150;
			discolorationTime = -50;
			
		}
		
		// rValue swings between 100 and 150, which is about 0.39 to 0.59 after dividing by 255.
		Color color = new Color(rValue/255, gValue/255, bValue/255, 1);
		this.gameObject.renderer.material.SetColor("_EmisColor", color);
		
		
		//頂点の設定
		mesh.vertices = vertices;
	}
}
