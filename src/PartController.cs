/*
 * Switches the scene between its Title, Tutorial, PictorialBook and Game parts, loading each
 * part's object under the Anchor object and caching up to two of them. Awake maps each Part to its
 * inspector path and announces the starting part to other components with SendMessage. PartChange
 * then reuses a cached object whose name equals the new part's path, or evicts the older cached
 * one and loads the new part in its place.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartController : LoadResources {

	//　操作するページ名
	public Part _part;
	public enum Part
	{
		Title,
		Tutorial,
		PictorialBook,
		Game
	}
	
	// ページのリソース
	[SerializeField]
	string _rootName;
	[SerializeField]
	string _titlePath;
	[SerializeField]
	string _tutorialPath;
	[SerializeField]
	string _pBookPath;
	[SerializeField]
	string _gamePath;

	GameObject _anchorObject;
	
	// 各パーツのパス
	private Dictionary<Part, string> _partPath = new Dictionary<Part, string>();
	
	// queue格納用配列
	private GameObject[] objectQueue = new GameObject[2];

	// インスタンス生成
	private static PartController instance_ = null;
	public static PartController Instance
	{
		get
		{
			if (instance_ == null)
			    Debug.LogWarning("Instance Null");
			return instance_;
		}
	}
	
	// Use this for initialization
	void Awake () {
		
		if (instance_ == null)
			instance_ = this;
		
		_anchorObject = GameObject.Find("Anchor");
        _partPath[Part.Title] = _titlePath;
		_partPath[Part.Tutorial] = _tutorialPath;
		_partPath[Part.PictorialBook] = _pBookPath;
		_partPath[Part.Game] = _gamePath;
		SetUp();
	}
	
	void SetUp()
	{		
		// Partの制御
		switch(_part) {
		case Part.Title:
			// DontRequireReceiver lets a part run with no handler for its message.
			gameObject.SendMessage("ChangeTitle", SendMessageOptions.DontRequireReceiver);
			break;
		case Part.Tutorial:
			gameObject.SendMessage("ChangeTutiroal", SendMessageOptions.DontRequireReceiver);
			break;
		case Part.PictorialBook:
			gameObject.SendMessage("ChangePictorialBook", SendMessageOptions.DontRequireReceiver);
			break;
		case Part.Game:
			gameObject.SendMessage("ChangeGame", SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
	
	public GameObject PartChange(Part nextPart)
	{
		// Leaving Tutorial or PictorialBook hands slot 0 to Destroy instead of keeping it cached.
		if(_part == Part.Tutorial)
			{
				Destroy(objectQueue[0]);
			}
		if(_part == Part.PictorialBook)
			{
				Destroy(objectQueue[0]);
			}
		
		_part = nextPart;
		//		メモリに読み込んだパーツがあれば引っ張る
		foreach (GameObject obj in objectQueue) {
			if (obj != null && obj.name == _partPath[nextPart]) {
				if (objectQueue[0])
					objectQueue[0].SetActive(false);
				if (objectQueue[1])
					objectQueue[1].SetActive(false);
				obj.SetActive(true);
				return obj;
			}
		}
		
		// Cache miss: drop the older object, shift the current one into slot 1 hidden, load the
		// new part into slot 0, then release assets no longer referenced.
		Destroy(objectQueue[1]);
		objectQueue[1] = objectQueue[0];
		if (objectQueue[1])
			objectQueue[1].SetActive(false);
		objectQueue[0] = ObjectResourcesLoad(_anchorObject, _rootName, _partPath[nextPart]);
		Resources.UnloadUnusedAssets();
			
		return objectQueue[0];
	}
}
