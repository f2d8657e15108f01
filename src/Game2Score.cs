using UnityEngine;

public class Game2Score : MonoBehaviour {

	[SerializeField]
	private UILabel label;

	// 所持金を表示
	public void changeShowMonney(decimal monney){
		label.text = monney.ToString();
	}
}
