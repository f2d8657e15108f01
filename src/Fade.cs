using UnityEngine;
using System.Collections;

public class Fade : MonoBehaviour {

	// 画面全体を覆うウィジェット
	[SerializeField]
	private UIWidget _widget;

	// フェードの時間(秒)
	[SerializeField]
	private float _time = 0.3f;

	private static Fade instance_ = null;
	public static Fade Instance
	{
		get
		{
			if (instance_ == null)
				Debug.LogWarning("Instance Null");
			return instance_;
		}
	}

	void Awake () {
		if (instance_ == null)
			instance_ = this;
		_widget.alpha = 0f;
		_widget.gameObject.SetActive(false);
	}

	// 透明から不透明へ
	public IEnumerator startIn()
	{
		_widget.gameObject.SetActive(true);
		yield return StartCoroutine(Change(0f, 1f));
	}

	// 不透明から透明へ
	public IEnumerator startOut()
	{
		yield return StartCoroutine(Change(1f, 0f));
		_widget.gameObject.SetActive(false);
	}

	IEnumerator Change(float from, float to)
	{
		float time = 0f;
		_widget.alpha = from;
		while (time < _time) {
			yield return null;
			time += Time.deltaTime;
			_widget.alpha = from + (to - from) * time / _time;
		}
		_widget.alpha = to;
	}
}
