/*
 * Keeps one persistent modal dialog that other code fills through the SetUp overloads and hides
 * with CloseDialog. Each SetUp variant turns on the backdrop walls and frame texture, sizes the
 * frame and chooses the buttons: a lone close button, OK and Cancel, or the collection popup with
 * a title, subtext and a spawned prefab copy. The callback variants point every active
 * UIButtonMessage under the dialog at one target object and method name, so every retargeted
 * button sends that same message. Start runs CloseDialog, so the dialog begins hidden.
 */
using UnityEngine;

public class MessageDialog : MonoBehaviour
{
	/// <summary>
	/// Set by the first dialog to wake; later copies destroy their own GameObject in Awake, so
	/// Instance keeps referring to the first.
	/// </summary>
	private static MessageDialog instance_;
	
	[SerializeField]
	private GameObject _closeObject;
	[SerializeField]
	private GameObject _fadeObject;
	[SerializeField]
	private GameObject _onObject;
	[SerializeField]
	private GameObject _offObject;
	[SerializeField]
	private UILabel _textLabel;
	[SerializeField]
	private UITexture _texture;
	[SerializeField]
	private GameObject _wall3D;
	[SerializeField]
	private GameObject _wall2D;

	// 図鑑アニメション用追加物
	GameObject imgobj;
	[SerializeField]
	private UITexture _image;
	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _subtext;

	// 標準フレームスケール
	int w_flamedef = 620;
	int h_flamedef = 430;

	public static MessageDialog Instance
	{
		get { return instance_; }
		protected set { instance_ = value; }
	}

	void Awake()
	{
		if (instance_ == null)
		{
			instance_ = this;
			DontDestroyOnLoad(this);
		}
		else
			Destroy(gameObject);
	}

	void Start()
	{
		CloseDialog();
	}

	public void SetUp(string text, bool fade, int w, int h)
	{
		_wall3D.SetActive(true);
		_wall2D.SetActive(true);
		_textLabel.gameObject.SetActive(true);
		_texture.gameObject.SetActive(true);
		_onObject.SetActive(false);
		_offObject.SetActive(false);
		_closeObject.SetActive(true);
		_fadeObject.SetActive(fade);
		_textLabel.text = text;
		_texture.width = w;
		_texture.height = h;
	}
	/// <summary>
	/// Plain notice with only the close button, a faded backdrop and the default 620 by 430 frame.
	/// </summary>
	public void SetUp(string text)
	{
		SetUp(text,true,w_flamedef,h_flamedef);
	}

	/// <summary>
	/// typenum 0 gives the OK and Cancel layout; any other value gives the close-button layout of
	/// SetUp2, both with fade and the default frame.
	/// </summary>
	public void SetUp(string text, GameObject callback, string functionName, int typenum)
	{
		if (typenum == 0)
		{
			SetUp(text, callback, functionName, true,w_flamedef,h_flamedef);
		}
		else
		{
			SetUp2(text, callback, functionName, true,w_flamedef,h_flamedef);
		}
	}

	public void SetUp(string text, GameObject callback, string functionName, bool fade, int w, int h)
	{
		_wall3D.SetActive(true);
		_wall2D.SetActive(true);
		_textLabel.gameObject.SetActive(true);
		_texture.gameObject.SetActive(true);
		_closeObject.SetActive(false);
		_onObject.SetActive(true);
		_offObject.SetActive(true);
		_fadeObject.SetActive(fade);
		_textLabel.text = text;
		_texture.width = w;
		_texture.height = h;

		// OKボタンとCANCELボタンの位置調整
		_onObject.transform.SetLocalPositionY((-h - 90) * 0.5f);
		_offObject.transform.SetLocalPositionY((-h - 90) * 0.5f);

		// OKボタンとCANCELボタンの有効化
		UIButtonMessage[] buttons = gameObject.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage button in buttons)
		{
			button.target = callback;
			button.functionName = functionName;
		}
	}

	/// <summary>
	/// Shows the close button instead of OK and Cancel, but still positions those two and retargets
	/// the active buttons to the callback.
	/// </summary>
	public void SetUp2(string text, GameObject callback, string functionName, bool fade, int w, int h)
	{
		_wall3D.SetActive(true);
		_wall2D.SetActive(true);
		_textLabel.gameObject.SetActive(true);
		_texture.gameObject.SetActive(true);
		_closeObject.SetActive(false);
		_onObject.SetActive(false);
		_offObject.SetActive(false);
		_closeObject.SetActive(true);
		_fadeObject.SetActive(fade);
		_textLabel.text = text;
		_texture.width = w;
		_texture.height = h;

		// OKボタンとCANCELボタンの位置調整
		_onObject.transform.SetLocalPositionY((-h - 90) * 0.5f);
		_offObject.transform.SetLocalPositionY((-h - 90) * 0.5f);

		// OKボタンとCANCELボタンの有効化
		UIButtonMessage[] buttons = gameObject.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage button in buttons)
		{
			button.target = callback;
			button.functionName = functionName;
		}
	}

	/// <summary>
	/// Uses the title and subtext labels instead of the main text label; obj is instantiated, not
	/// moved, and placed at objpos in the dialog's local space with unit scale.
	/// </summary>
	public void SetUpGetNew(string text, GameObject callback, string functionName, string title, GameObject obj, Vector3 objpos)
	{
		_wall3D.SetActive(true);
		_wall2D.SetActive(true);
		_texture.gameObject.SetActive(true);
		_closeObject.SetActive(true);
		_fadeObject.SetActive(true);
		_texture.width = w_flamedef;
		_texture.height = h_flamedef;
		_title.gameObject.SetActive(true);
		_subtext.gameObject.SetActive(true);
		_subtext.text = text;
		_title.text = title;


		// インスタンス生成
		imgobj = Instantiate(obj) as GameObject;
		imgobj.transform.parent = gameObject.transform;
		imgobj.name = "imgobj";
		imgobj.transform.localScale = Vector3.one;
		imgobj.transform.localPosition = objpos;

		// 図鑑閉じるボタンの関数設定
		UIButtonMessage[] buttons = gameObject.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage button in buttons)
		{
			button.target = callback;
			button.functionName = functionName;
		}
	}

	/// <summary>
	/// The three labels used by the collection popup are null-checked, so a dialog set up without
	/// them still closes.
	/// </summary>
	public void CloseDialog()
	{
		_fadeObject.SetActive(false);
		_closeObject.SetActive(false);
		_onObject.SetActive(false);
		_offObject.SetActive(false);
		_textLabel.gameObject.SetActive(false);
		_texture.gameObject.SetActive(false);
		_wall3D.SetActive(false);
		_wall2D.SetActive(false);
		if (_image != null)
		{
			_image.gameObject.SetActive(false);
		}
		if (_title != null)
		{
			_title.gameObject.SetActive(false);
		}
		if (_subtext != null)
		{
			_subtext.gameObject.SetActive(false);
		}
		Destroy(imgobj);
	}
}
