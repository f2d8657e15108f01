/*
 * Pages through a horizontal tutorial strip, tweening it one step left or right per button press
 * and showing the matching entry of tutorialText. page counts from 1, and SetButton picks Back,
 * Next and OK from it. NextPage and PrevPage play a sound, clear Input.enabled and start MovePage,
 * which sets it back once the tween ends.
 */
using UnityEngine;
using System.Collections;

public class TutorialControler : MonoBehaviour {
	
	// パネルの総数、現在表示しているパネル
	[SerializeField]
	private int pageMax;
	[SerializeField]
	private int page;

	// 移動の速さ
	[SerializeField]
	private float scrollSpeed;
	
	// チュートリアルの内容
	[Multiline(3)]
	public string[] tutorialText;

	// 制御用スクリプト
	[SerializeField]
	private TweenPosition scrollTarget;

	// 説明用のテキスト格納場所
	[SerializeField]
	private UILabel textObject;

	// 制御用ボタン
	[SerializeField]
	private GameObject backButton;
	[SerializeField]
	private GameObject nextButton;
	[SerializeField]
	private GameObject okButton;
	
	// 移動値
	[SerializeField]
	private int _moveValue = 500;

	// Use this for initialization
	void Awake () {
		page = 1;
	}

	// 最初に表示するパネルと文章を表示
	public void SetUp()
	{
		// Resets the strip to its first panel so the tutorial reopens from the start.
		transform.Find("ScrollView").transform.Find("PageBase").localPosition = Vector3.zero;
		page = 1;
		textObject.text = tutorialText[0];
		SetButton();
	}
	
	// ページに応じた表示するボタンの切り替え
	private void SetButton()
	{
		// A single-page tutorial shows only OK; otherwise Back hides on page 1 and OK replaces
		// Next on the last page.
		if(pageMax == 1)
		{
			backButton.SetActive(false);
			nextButton.SetActive(false);
			okButton.SetActive(true);
		}
		else if(page == 1)
		{
			backButton.SetActive(false);
			nextButton.SetActive(true);
			okButton.SetActive(false);
		}
		else if(page == pageMax)
		{
			backButton.SetActive(true);
			nextButton.SetActive(false);
			okButton.SetActive(true);
		}
		else
		{
			backButton.SetActive(true);
			nextButton.SetActive(true);
			okButton.SetActive(false);
		}
	}
	
	IEnumerator MovePage(int value) {
		// A tween still running means a press during a move; the coroutine only re-enables input
		// and leaves page unchanged.
		if (scrollTarget.enabled) {
			Input.enabled = true;
			yield break;
		}
		// Proceeds only when the caller cleared Input.enabled first, as NextPage and PrevPage do.
		if (Input.enabled)
			yield break;
		scrollTarget.from = scrollTarget.transform.localPosition;
		scrollTarget.to = scrollTarget.from + Vector3.right * value;
		scrollTarget.duration = scrollSpeed;
		scrollTarget.ResetToBeginning();
		scrollTarget.Play(true);
		while (scrollTarget.enabled) {
			yield return null;
		}
		// A positive value moves the strip right and goes back a page; NextPage passes a negative
		// one. With three texts, page 4 gives 4-1 >= 3 and is clamped to 3.
		page = (value >= 1) ? page-1 : page+1;
		if(page-1 >= tutorialText.Length)
			page = tutorialText.Length;
		textObject.text = tutorialText[page-1];
		SetButton();
		Input.enabled = true;
		yield return 0;
	}
	
	public void NextPage()
	{
		Input.enabled = false;
		StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
		StartCoroutine(MovePage(-_moveValue));
	}

	public void PrevPage()
	{
		Input.enabled = false;
		StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
		StartCoroutine(MovePage(_moveValue));
	}
}
