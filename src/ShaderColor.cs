/*
 * Draws three sliders labelled R, G and B, each ranging from 0 to 255. Every OnGUI pass sends
 * their values as a colour to the _EmisColor property of _panel's material. Update also raises
 * rValue by 1 each frame.
 */
using UnityEngine;

public class ShaderColor : MonoBehaviour {
	//オブジェクト参照用変数
	public GameObject _panel;
	//それぞれの値用変数
	private float rValue = 0.0f; //赤色
	private float gValue = 0.0f; //緑色
	private float bValue = 0.0f; //青色
	//スライダーサイズ
	private Vector2 size = new Vector2(200,100);
	//ラベルの幅
	private float labelWidth = 50.0f;

	//色を変更するメソッド
	void changeColor()
	{
		// Scales the 0 to 255 slider values to the 0 to 1 range Color uses; for example rValue
		// 255, gValue 127.5 and bValue 0 give (1, 0.5, 0, 1).
		Color col = new Color(rValue / 255.0f, gValue / 255.0f, bValue / 255.0f, 1.0f);
		//Shaderのプロパティに送る
		_panel.renderer.material.SetColor("_EmisColor", col);
	}

    void Update() {
        rValue +=  1.0f;
    }

	//=========================================
	//描画
	//=========================================
	void OnGUI (){
		//ラベル表示
		GUI.Label(new Rect(0, 0, labelWidth, size.y), "R");
		GUI.Label(new Rect(0, size.y, labelWidth, size.y), "G");
		GUI.Label(new Rect(0, size.y * 2, labelWidth, size.y), "B");

		//スライダー表示と値の取得
		rValue = GUI.HorizontalSlider(new Rect(labelWidth, 0, size.x, size.y), rValue, 0.0f, 255.0f);
		gValue = GUI.HorizontalSlider(new Rect(labelWidth, size.y, size.x, size.y), gValue, 0.0f, 255.0f);
		bValue = GUI.HorizontalSlider(new Rect(labelWidth, size.y * 2, size.x, size.y), bValue, 0.0f, 255.0f);

		//色の変更
		changeColor();
	}
}
