using UnityEngine;
using System.Collections;

[System.Serializable]
public class MessageState{
	public int imgnum;
	public GameObject callback;
	public string functionName;
	public string name;
	public string text;
}

public class Game2Message : MonoBehaviour {
	
	[Multiline(2)]
	public string[] ErrorText;

	[SerializeField]
	private UIButtonMessage window1;
	[SerializeField]
	private GameObject go_window1;
	[SerializeField]
	private UILabel label1;
	[SerializeField]
	private UIButtonMessage window2;
	[SerializeField]
	private GameObject go_window2;
	[SerializeField]
	private UILabel l_name;
	[SerializeField]
	private UILabel l_text;
	[SerializeField]
	private UISprite sp_target;
	[SerializeField]
	private int countwaite;
	[SerializeField]
	private int countnow;
	/// <summary>
	/// This counts the times SetMessage2 forced input on, so the last close can turn it back off.
	/// </summary>
	private int _inputCount;
	
	
	static Game2Message instance_ = null;
	
	public static Game2Message Instance{
		get{
			if(instance_ == null){
				Debug.LogWarning("Instance Null");
			}
			return instance_;
		}
	}

	public bool message2{
		get{
			return go_window2.activeSelf;
		}
	}
	
	private void Awake() {
		
		// The first instance to wake stays the singleton. Later ones do not replace it.
		if ( instance_ == null ) {
			instance_ = this;
		}
	}
	
	// Use this for initialization
	void Start () {
		countnow = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//メッセージを表示
	public void SetMessage(int type){
		// Each call takes a ticket number. countnow is the ticket being shown, so dialogs appear
		// strictly in call order.
		countwaite ++;
		StartCoroutine(SetWaiteMessage1(type, countwaite));
	}
	//メッセージを表示
	public IEnumerator SetWaiteMessage1(int type, int num){
		// This waits until CloseDialog has advanced the queue to this ticket.
		while(countnow != num){
			yield return 0;
		}
		go_window1.SetActive(true);
		label1.text = ErrorText[type];
		// A plain message has no callback, so its button message component is turned off.
		window1.enabled = false;
	}
	//コールバックあり
	public void SetMessage1(int type, GameObject callback, string functionName){
		countwaite ++;
		StartCoroutine(SetWaiteMessage1(type, callback, functionName, countwaite));
	}
	//コールバックあり
	public IEnumerator SetWaiteMessage1(int type, GameObject callback, string functionName, int num){
		while(countnow != num){
			yield return 0;
		}
		go_window1.SetActive(true);
		label1.text = ErrorText[type];
		window1.enabled = true;
		window1.target = callback;
		window1.functionName = functionName;
	}
	//図鑑に追加報告
	public void SetMessage2(int imgnum, GameObject callback, string functionName, string name, string text){
		if(!Input.enabled){
			Input.enabled = true;
			_inputCount++;
		}

		countwaite ++;
		StartCoroutine(SetWaiteMessage2(imgnum, callback, functionName, name , text, countwaite));
	}
	//図鑑に追加報告
	public IEnumerator SetWaiteMessage2(int imgnum, GameObject callback, string functionName, string name, string text, int num){
		while(countnow != num){
			yield return 0;
		}
		go_window2.SetActive(true);
		window2.target = callback;
		window2.functionName = functionName;
		l_name.text = name;
		l_text.text = text;
		string spritname = null;
		// The sprite number is 1-based and zero-padded to two digits. imgnum 0 gives new_ninjin_01
		// and imgnum 9 gives new_ninjin_10.
		if(imgnum+1<10){
			spritname = "new_ninjin_0"+(imgnum+1);
		}else{
			spritname = "new_ninjin_"+(imgnum+1);
		}
		sp_target.spriteName = spritname;
	}

	public void CloseDialog(){
		go_window1.SetActive(false);
		go_window2.SetActive(false);
		// Closing serves the next ticket. Once every queued dialog has been shown, both counters
		// reset to their starting values.
		countnow++;
		if(countnow > countwaite){
			countnow = 1;
			countwaite = 0;
		}
		// Input disabled by a caller is restored once every queued dialog has been closed, so a
		// dialog that forced input on can still be answered when another one is closed first.
		if(_inputCount > 0 && countwaite == 0){
			_inputCount = 0;
			Input.enabled = false;
		}
	}

}
