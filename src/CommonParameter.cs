/*
 * Holds BGM and SE volumes as static values and formats them as two key=value lines for saving,
 * for example bgmvolume=0.1 followed by sevolume=0.4.
 */
using UnityEngine;

public class CommonParameter : MonoBehaviour {
	
    public static float bgmVolume = 0.1f;
    public static float seVolume = 0.4f;

	public static void setData (float tmpBgmVolume, float tmpSeVolume) {
        bgmVolume = tmpBgmVolume;
        seVolume = tmpSeVolume;
	}

    //保存用データ整形
    public static string getSaveData() {
        string saveData = string.Empty;
        
        saveData = "bgmvolume=" + bgmVolume.ToString() + System.Environment.NewLine;
        saveData = saveData
            + "sevolume=" + seVolume.ToString();

        return saveData;
    }
}
