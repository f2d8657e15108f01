using UnityEngine;

public class Game2Timer : MonoBehaviour {

	[SerializeField]
	private UILabel label;

	// 季節の残り時間を m:ss で表示
	public void changeTimer(int time, int seasontime, int season){
		label.text = (time / 60) + ":" + (time % 60).ToString("00");
	}
}
