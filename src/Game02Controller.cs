/*
 * Drives the screen flow of the game and keeps its collection records. Carrot names come from a
 * CSV resource in Awake. Each carrot's get flag and total live in PlayerPrefs and are read again
 * before the title badge check and the collection screen. At each screen change, the UI buttons
 * are set to send a message to Button. Button and the back-key path both lock input, fade in,
 * switch the part through PartController, fade out and show the ads again. Update maps Escape to
 * an exit prompt on the title and to a return to the title on the other screens.
 */
using UnityEngine;
using System.Collections;
using System;


#pragma warning disable 0168

/// <summary>
/// One carrot's record. id forms the PlayerPrefs keys. flagnum_get is 0 to hide the entry and 1 to
/// mark it new; the collection screen turns 1 into 2. total is the count shown in the collection.
/// </summary>
[Serializable]
public class CarrotStatus {
    public int id;
    public string name;
    [Multiline(2)]
    public string comment;
    public int flagnum_get;
    public int total;
}

public class Game02Controller : MonoBehaviour {
    /// <summary>
    /// True once the tutorial has been passed or the FIRSTLOGIN key exists. While it is false,
    /// ChangeGame shows the tutorial before play.
    /// </summary>
    [SerializeField]
    private bool _howTo;

    /// <summary>
    /// Records that the icon ad was created, so later calls only show it again.
    /// </summary>
    [SerializeField]
    private bool _addicon;
	
	public CarrotStatus[] _carrotState;

    [SerializeField]
    private GameObject _gameEnd;

    /// <summary>
    /// Set when the collection is opened from the game. The next title return then goes back to the
    /// game instead.
    /// </summary>
    [SerializeField]
    private bool _backgame;

    /// <summary>
    /// Upper limit for each carrot's total; addTotalTarget stops counting once a total reaches it.
    /// </summary>
    [SerializeField]
    private int totalmax = 9999999;

    [SerializeField]
    public UIRoot uiroot;

    [SerializeField]
    private bool adfurikun = true;

    private static Game02Controller instance_ = null;
    public static Game02Controller Instance {
        get { 
			// Logs a warning but still returns null when no controller has registered.
			if(instance_ == null)Debug.LogWarning("Instance Null");
			return instance_ ; }
    }
	
	//にんじんの状況を読み込み
	void loadGetState(){
		string csvname = "textdata/game2data";
		TextAsset csvdata = Instantiate(Resources.Load(csvname)) as TextAsset;
		string csvstr = csvdata.text;
		StringSplitOptions spliter = StringSplitOptions.RemoveEmptyEntries;
		// Empty lines are dropped by the split. The first line is skipped as a header, and row i+1
		// gives entry i its name from the first column. For example, a header plus three rows
		// fills names 0 to 2. Rows past the array length are ignored.
		string[] spline = csvstr.Split(new char[]{'\r','\n'}, spliter);
		for (int i = 0; i < spline.Length - 1; i++) {
			if( i >= _carrotState.Length ){
				break;
			}
			string[] splitstr = spline [i + 1].Split(',');
			_carrotState[i].name = splitstr[0];
		}
	}
	//現状の状況に変更
	public void changeGetState(){
		for(int i = 0 ; i < _carrotState.Length ; i++){
			// Both values are read by the entry's id, and each falls back to 0 when its key has
			// never been saved.
			string getflag = "GETTARGET" + _carrotState[i].id;
			if( PlayerPrefs.HasKey( getflag ) == true ){
				_carrotState[i].flagnum_get = PlayerPrefs.GetInt( getflag );
			}else{
				_carrotState[i].flagnum_get = 0;
			}
				
            string getflag2 = "TOTALTARGET" + _carrotState[i].id;
            if (PlayerPrefs.HasKey(getflag2) == true)
            {
                _carrotState[i].total = PlayerPrefs.GetInt(getflag2);
            }
            else {
                _carrotState[i].total = 0;
            } 
		}
	}
	//合計値追加
	public void addTotalTarget(int id){
		string getflag = "TOTALTARGET" + id;
		// The array index is id - 1, so ids must be 1-based and in array order. The total rises
		// and is saved only while it is below totalmax; at 9999999 it stays where it is.
		if (totalmax > _carrotState[id - 1].total)
		{
			_carrotState[id - 1].total++;
			PlayerPrefs.SetInt(getflag, _carrotState[id - 1].total);
			PlayerPrefs.Save();
		}
	}

	//図鑑に　新しいのあるかの確認
	public bool checkPictorialBookNewNinjin(){
		// Reloads from PlayerPrefs first, then reports whether any entry still holds flag 1.
		changeGetState();
		for(int i = 0 ; i < _carrotState.Length ; i++){
			if( _carrotState[i].flagnum_get == 1){
				return true;
			}
		}
		return false;
	}

    void Awake()
    {
        if (instance_ == null)
        {
            instance_ = this;
        }
        _gameEnd.SetActive(false);
        // When the FIRSTLOGIN key exists, ChangeGame skips the tutorial.
        if (PlayerPrefs.HasKey("FIRSTLOGIN") == true){
            _howTo = true;
        }
		// Names are loaded here, so they are in place before any screen reads them.
		loadGetState ();
    }

    private void showAdBanner()
    {
        if (adfurikun == false)
        {
            return;
        }
        // Only InvalidCastException is caught and logged; any other exception from the ad call
        // propagates to the caller.
        try
        {
            AdfurikunUtility.instance.showBannerAd(0);
        }
        catch (InvalidCastException e)
        {
            Debug.Log(e);
        }


    }

    private void showAdBanner(float f)
    {
        if (adfurikun == false)
        {
            return;
        }
        // Skips the banner when the screen height is at most f. For example, showAdBanner(800)
        // does nothing on a screen 800 pixels high.
        if (Screen.height <= f)
        {
            return;
        }

        try
        {
            AdfurikunUtility.instance.showBannerAd(0);
        }
        catch (InvalidCastException e)
        {
            Debug.Log(e);
        }


    }
	
	private void showAdHedBanner(){
        if (adfurikun == false)
        {
            return;
        }
        try
        {
            // && binds tighter than ||. Banner 1 therefore shows either on a 540 by 960 screen, or
            // on any screen at least 1060 high whose banner 1 reports visible.
            if (Screen.height == 960 && Screen.width == 540 || Screen.height >= 1060 && AdfurikunUtility.instance.bannerAd[1].visible == true)
            {
                AdfurikunUtility.instance.showBannerAd(1);
            }
        }
        catch (InvalidCastException e)
        {
            Debug.Log(e);       
        }


	}
	
	private void hideAdBanner(){
        if (adfurikun == false)
        {
            return;
        }

        try
        {
            if (adfurikun)
            {
                AdfurikunUtility.instance.hideBannerAd(0);
            }
        }
        catch (InvalidCastException e)
        {
            Debug.Log(e);
        }
	}
	
	private void hideAdHedBanner(){
        if (adfurikun == false)
        {
            return;
        }
        // Same screen cases as showAdHedBanner, but without a try block around the ad calls.
        if (Screen.height == 960 && Screen.width == 540)
        {
            AdfurikunUtility.instance.hideBannerAd(1);
        }
        else if (Screen.height >= 1060 && AdfurikunUtility.instance.bannerAd[1].visible == true)
        {
            AdfurikunUtility.instance.hideBannerAd(1);
        }
	}
	
	private void showAdfuriIcon(){
        if (adfurikun == false)
        {
            return;
        }
        try
        {

            if (!_addicon)
            {

                string appid = AdfurikunUtility.instance.iconAd[0].androidAppID;
                // Positions are scaled from a 640-wide layout. With Screen.width 1280 the ratio is
                // 2, so an icon posx of 0 lands at (0 + 320) * 2 = 640. posy is subtracted from
                // half the UIRoot manual height before scaling.
                float ratio = Screen.width / 640f;
                float posx = (AdfurikunUtility.instance.iconAd[0].posx + 320f) * ratio;
                float posy = (uiroot.manualHeight * 0.5f - AdfurikunUtility.instance.iconAd[0].posy) * ratio;
                AdfurikunUtility.instance.addCustomSizeAd(appid, posx, posy, AdfurikunUtility.AdSize.SIZE_SQUARE, AdfurikunUtility.instance.iconAd[0].theme, true);
                _addicon = true;
            }
            else
            {
                AdfurikunUtility.instance.showCustomSizeAd(0);
            }

        }
        catch (InvalidCastException e)
        {
            Debug.Log(e);
        }


	}
	private void hideAdfuriIcon(){
        if (adfurikun == false)
        {
            return;
        }
        try
        {
            AdfurikunUtility.instance.hideCustomSizeAd(0);
        }
        catch (InvalidCastException e)
        {
            Debug.Log(e);
        }
	}

    public void showAdfuriWall()
    {
        if (adfurikun == false)
        {
            return;
        } 
        try
        {
            // Both the wall ad and interstitial 0 are requested, with this object passed in.
            AdfurikunUtility.instance.showWallAd(this.gameObject);
            AdfurikunUtility.instance.showIntersAd(this.gameObject , 0 );
        }
        catch (InvalidCastException e)
        {
            Debug.Log(e);
        }
    }

    //-- Title画面に遷移.
    public void ChangeTitle() {
		//ゲーム画面を削除するよ
		GameObject stage = GameObject.Find("Game02Stage");
		// The stage is looked up by name and destroyed if present, separately from the part swap
		// below.
		if( stage != null ){
			GameObject.Destroy( stage );
		}
		
        // 部品をタイトル画面用に変更.
		GameObject title = PartController.Instance.PartChange(PartController.Part.Title);
        // ボタンを取得して組み込む.
        var buttonMS = title.GetComponentsInChildren<UIButtonMessage>();
        // Every button in the new part is pointed at this object's Button method, which routes by
        // the name of the button's own object.
        foreach (var obj in buttonMS) {
            obj.target = gameObject;
            obj.functionName = "Button";
        }
		
		GameObject obj2 = GameObject.Find("zukan_new");
		// The new badge on the title is shown only when some carrot still holds flag 1.
		if( obj2 != null){
			if(checkPictorialBookNewNinjin ()){
				obj2.SetActive(true);
			}
			else{
				obj2.SetActive(false);
			}
		}
    }

    //-- チュートリアル画面に遷移.
    public void ChangeTutiroal() {
        // 部品をチュートリアル画面用に変更.
        GameObject tutorial = PartController.Instance.PartChange(PartController.Part.Tutorial);
        // ボタンを取得して組み込む.
        var buttonMS = tutorial.GetComponentsInChildren<UIButtonMessage>();
        foreach (var obj in buttonMS) {
            obj.target = gameObject;
            obj.functionName = "Button";
            // Every tutorial button is renamed Button_Title, so any of them leads back to the
            // title.
            obj.gameObject.name = "Button_Title";

        }
        tutorial.SendMessage("SetUp", SendMessageOptions.DontRequireReceiver);
    }

    //- 図鑑画面に遷移
    public void ChangePictorialBook() {
        //ゲーム画面を削除するよ
        GameObject stage = GameObject.Find("Game02Stage");
        if (stage != null)
        {
            Debug.Log("Find Stage:" + stage.name);
            GameObject.Destroy(stage);
        }
		// Flags are read again so that entries got during play show up.
		changeGetState();

        // 部品を図鑑画面用に変更.
        GameObject pictorialBook = PartController.Instance.PartChange(PartController.Part.PictorialBook);
        // ボタンを取得して組み込む.
        var buttonMS = pictorialBook.GetComponentsInChildren<UIButtonMessage>();
        foreach (var obj in buttonMS)
        {
            obj.target = gameObject;
            obj.functionName = "Button";
        }
		
		GameObject mask = pictorialBook.transform.Find("Scroll View").gameObject;
		// Twenty children named PictorialParts00 to PictorialParts19 are looked up under the
		// scroll view, one per entry, so _carrotState needs at least 20 entries.
		for( int i = 0 ; i < 20 ; i ++){
			string str = "PictorialParts" + i.ToString("00");
			GameObject pictorial = mask.transform.Find(str).gameObject;
			GameObject ninjinName = pictorial.transform.Find("Name").gameObject;
			// Flag 0 hides the details and shows ??? as the name. Flag 1 shows the entry with its
			// New mark and then stores 2, so the mark appears only on this visit. Any other value
			// shows the entry without the mark.
			if( _carrotState[i].flagnum_get == 0 ) {
				//取得なしなら、名前を直上に表示。
				ninjinName.transform.localPosition = new Vector3(55,0,0);

				//今ゲットしたニンジン
				pictorial.transform.Find("New").gameObject.SetActive(false);

				//キャラクター　通常
				pictorial.transform.Find("Chara").gameObject.SetActive(false);

				//スキャンオンは通常
				pictorial.transform.Find("text").gameObject.SetActive(false);
				
				//合計値設定
				pictorial.transform.Find("total").gameObject.SetActive(false);

				UILabel label = pictorial.transform.Find("Name").gameObject.transform.GetComponent<UILabel>();
				label.text = "???";
			}
			else if( _carrotState[i].flagnum_get == 1 ){
				//取得しているので通常表示に
				ninjinName.transform.localPosition = new Vector3(55,48,0);

				//今ゲットしたニンジンを設定
				PlayerPrefs.SetInt( "GETTARGET" + _carrotState[i].id , 2 );
				// The saved key and the in-memory flag both move to 2; PlayerPrefs.Save runs once
				// after the loop.
				_carrotState[i].flagnum_get = 2;
				
				//影キャラクターを消す
				pictorial.transform.Find("Chara_Shadow").gameObject.SetActive(false);
				
				UILabel label = pictorial.transform.Find("Name").gameObject.transform.GetComponent<UILabel>();
				label.text = _carrotState[i].name;
				label = pictorial.transform.Find("text").gameObject.transform.GetComponent<UILabel>();
				label.text = _carrotState[i].comment;
				label = pictorial.transform.Find("total").gameObject.transform.GetComponent<UILabel>();
				label.text = getTotalTarget(i);
			}
			else{
				//取得しているので通常表示に
				ninjinName.transform.localPosition = new Vector3(55,48,0);

				pictorial.transform.Find("New").gameObject.SetActive(false);
				//影キャラクターを消す
				pictorial.transform.Find("Chara_Shadow").gameObject.SetActive(false);

				UILabel label = pictorial.transform.Find("Name").gameObject.transform.GetComponent<UILabel>();
				label.text = _carrotState[i].name;
				label = pictorial.transform.Find("text").gameObject.transform.GetComponent<UILabel>();
				label.text = _carrotState[i].comment;
				label = pictorial.transform.Find("total").gameObject.transform.GetComponent<UILabel>();
				label.text = getTotalTarget(i);
			}
		}
		PlayerPrefs.Save();
	}
	
	//合計を,切りで返す
	private string getTotalTarget( int i)
	{
		// Splits the total into groups of three digits. For example, 1234567 gives k=567, a=234,
		// b=1 and returns "1,234,567本", and 5007 gives "5,007本". Inner groups are zero-padded, and
		// 0 returns "0本".
		int t = _carrotState[i].total;
		int k = 0;
		int a = 0;
		int b = 0;
		
		if(t > 0){
			k = t % 1000;
			t = t / 1000;
		}
		if( t > 0 ){
			a = t % 1000;
			t = t / 1000;
		}
		if( t > 0 ){
			b = t % 1000;
			t = t / 1000;
		}
		
		if( b > 0 ){
			return b + "," + a.ToString("000") + "," + k.ToString("000") + "本";
		}else if( a > 0){
			return a + "," + k.ToString("000") + "本";
		}
		return k + "本";
	}

    //ゲーム遷移
    public void ChangeGame() {
        Debug.Log("ChangeGame");
        // With _howTo set, the title part is removed and the game part starts. Otherwise the
        // tutorial comes first.
        if (_howTo) {
            //ゲーム画面へ.
            GameObject title = GameObject.Find("Game02Title");
            PartController.Instance.PartChange(PartController.Part.Game);
            if (title != null) {
                Destroy(title);
            }
        }
        else {
            //チュートリアル.
            GameObject tutorial = PartController.Instance.PartChange(PartController.Part.Tutorial);
            // ボタンを取得して組み込む.
            var buttonMS = tutorial.GetComponentsInChildren<UIButtonMessage>();
            foreach (var obj in buttonMS) {
                obj.target = gameObject;
                obj.functionName = "Button";
                // The tutorial's OKButton is renamed so that it starts play, and every other
                // button returns to the title.
                if (obj.gameObject.name == "OKButton") {
                    obj.gameObject.name = "Button_PlayGameOne";
                }
                else {
                    obj.gameObject.name = "Button_Title";
                }
            }
            tutorial.SendMessage("SetUp", SendMessageOptions.DontRequireReceiver);
            // Set in memory, so the next ChangeGame goes straight to the game.
            _howTo = true;
        }
    }


    //--  Button Component からのメッセージ受付関数.
    public IEnumerator Button(GameObject obj) {
        Debug.Log("ChangeGame");
        // Input.enabled works as a lock. A message that arrives while a transition is running
        // returns at once, and each case sets the lock back to true when it ends.
        if (Input.enabled == false) {
            yield break;
        }
        Input.enabled = false;
        Debug.Log("InputOK");
        switch (obj.name) {
            case "Button_PlayGame":
            case "Button_PlayGameOne":
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                hideAdBanner();
                hideAdHedBanner();
                // The screen change happens between fade in and fade out. Banners are hidden
                // before it and shown again after it.
                yield return StartCoroutine(Fade.Instance.startIn());
                ChangeGame();
                yield return StartCoroutine(Fade.Instance.startOut());
                if (PartController.Instance._part == PartController.Part.Game)
                {
                    if (_howTo){
                        showAdfuriIcon();
                    }
                    // The screen sizes listed here get no bottom banner in the game. Any other
                    // size shows it only when the screen is taller than 800.
                    if (Screen.height == 2048 && Screen.width == 1536 || Screen.height == 1024 && Screen.width == 768 || Screen.height == 1776 && Screen.width == 1080 || Screen.height == 1184 && Screen.width == 720 || Screen.height == 1824 && Screen.width == 1200 || Screen.height == 1205 && Screen.width == 800 || Screen.height == 960 && Screen.width == 640)
                    {
                    }
                    else
                    {
                        showAdBanner(800);
                    }
                }
                else
                {
                    showAdBanner();
                }
                showAdHedBanner();
                Input.enabled = true;
                break;
            case "Button_Tutorial":
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                hideAdBanner();
                hideAdHedBanner();
                yield return StartCoroutine(Fade.Instance.startIn());
                ChangeTutiroal();
                yield return StartCoroutine(Fade.Instance.startOut());
                showAdBanner();
                showAdHedBanner();
                Input.enabled = true;
                break;
            case "Button_PictorialBook":
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                hideAdBanner();
                hideAdHedBanner();
                yield return StartCoroutine(Fade.Instance.startIn());
                ChangePictorialBook();
                yield return StartCoroutine(Fade.Instance.startOut());
                showAdBanner();
                showAdHedBanner();
                Input.enabled = true;
                break;
            case "Button_Title":
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                hideAdBanner();
                hideAdHedBanner();
                yield return StartCoroutine(Fade.Instance.startIn());
                // When the collection was opened from the game, this button resumes play and
                // clears the flag, so the next title return goes to the title.
                if (_backgame)
                {
                    _backgame = false;
                    ChangeGame();
                    yield return StartCoroutine(Fade.Instance.startOut());
                    if (_howTo)
                    {
                        showAdfuriIcon();
                    }
                    if (Screen.height == 2048 && Screen.width == 1536 || Screen.height == 1024 && Screen.width == 768 || Screen.height == 1776 && Screen.width == 1080 || Screen.height == 1184 && Screen.width == 720 || Screen.height == 1824 && Screen.width == 1200 || Screen.height == 1205 && Screen.width == 800 || Screen.height == 960 && Screen.width == 640)
                    {
                    }
                    else
                    {
                        showAdBanner(800);
                    }
                    showAdHedBanner();
                    Input.enabled = true;
                }
                else
                {
                    ChangeTitle();
                    // Random.value < 0.2 makes this branch run about one time in five, and it also
                    // requests popup 1.
                    if (UnityEngine.Random.value < 0.2f)
                    {
                         try
                        {
                            GameFeatObserver.Instance.loadPoupGF(1);
                        }

                        catch (InvalidCastException e)
                        {
                            Debug.Log(e);
                        }

                        yield return StartCoroutine(Fade.Instance.startOut());
                        showAdBanner();
                        showAdHedBanner();
                        Input.enabled = true;
                    }
                    else
                    {
                        yield return StartCoroutine(Fade.Instance.startOut());
                        showAdBanner();
                        showAdHedBanner();
                        Input.enabled = true;
                    }
                }
                break;
            case "B_OK":
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                // In the game this returns to the title. On the title it quits the application.
                if (PartController.Instance._part == PartController.Part.Game)
                {
                    yield return StartCoroutine(Fade.Instance.startIn());
                    ChangeTitle();
                    showAdBanner();
                    showAdHedBanner();
                    yield return StartCoroutine(Fade.Instance.startOut());
                }
                else if (PartController.Instance._part == PartController.Part.Title)
                {
                    Application.Quit();
                }
                Input.enabled = true;
                break;
            case "B_Cancel":
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                // Cancel only closes the exit prompt opened by Escape on the title.
                _gameEnd.SetActive(false);
                Input.enabled = true;
                break;
            case "ChartboostWall":
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                Ad_CBWall.Instance.ShowChart();
                Input.enabled = true;
                break;
            default:
                Input.enabled = true;
                break;
        }
        yield break;
    }

    /// <summary>
    /// Follows the same lock and title-return flow as Button_Title. The difference is that popup 5
    /// is requested on every return to the title, outside a try block.
    /// </summary>
    private IEnumerator BackKeyFunction(string s)
    {
        if (Input.enabled == false)
        {
            yield break;
        }
        Input.enabled = false;
        switch (s)
        {
            case "Title":
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                hideAdBanner();
                hideAdHedBanner();
                yield return StartCoroutine(Fade.Instance.startIn());
                if (_backgame)
                {
                    _backgame = false;
                    ChangeGame();
                    yield return StartCoroutine(Fade.Instance.startOut());
                    if (_howTo)
                    {
                        showAdfuriIcon();
                    }
                    if (Screen.height == 2048 && Screen.width == 1536 || Screen.height == 1024 && Screen.width == 768 || Screen.height == 1776 && Screen.width == 1080 || Screen.height == 1184 && Screen.width == 720 || Screen.height == 1824 && Screen.width == 1200 || Screen.height == 1205 && Screen.width == 800 || Screen.height == 960 && Screen.width == 640)
                    {
                    }
                    else
                    {
                        showAdBanner(800);
                    }
                    showAdHedBanner();
                    Input.enabled = true;
                }
                else
                {
                    ChangeTitle();
                    GameFeatObserver.Instance.loadPoupGF(5);
                    yield return StartCoroutine(Fade.Instance.startOut());
                    showAdBanner();
                    showAdHedBanner();
                    Input.enabled = true;
                }
                break;
            default:
                Input.enabled = true;
                break;
        }
        yield break;
    }

    void Update()
    {
        //ESCボタンが押された
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //タイトル画面でESCボタンが押されたらゲームを終わらせるか聞く
            if (PartController.Instance._part == PartController.Part.Title)
            {
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
                _gameEnd.SetActive(true);
            }
            else if (PartController.Instance._part == PartController.Part.Game)
            {
                // Escape is ignored in the game while Game2Message reports message2.
                if (Game2Message.Instance.message2)
                {
                    return;
                }
                //タイトルにもどる
                StartCoroutine(Game02AudioManager.instance.BGMStop());
                // The music stops and the icon ad hides before the return starts.
                hideAdfuriIcon();
                StartCoroutine(BackKeyFunction("Title"));
            }
            else if (PartController.Instance._part == PartController.Part.Tutorial || PartController.Instance._part == PartController.Part.PictorialBook)
            {
                StartCoroutine(BackKeyFunction("Title"));
            }

        }
    }

    public void onClickBackButton()
    {
        StartCoroutine(Game02AudioManager.instance.BGMStop());
        hideAdfuriIcon();
        StartCoroutine(BackKeyFunction("Title"));
	}
    public void onClickButton_PictorialBook(GameObject obj)
    {
        StartCoroutine(Game02AudioManager.instance.BGMStop());
        hideAdfuriIcon();
        // Marks that the collection was opened from the game, so its back action resumes play
        // instead of going to the title.
        _backgame = true;
        StartCoroutine(Button(obj));
  
    }
}
