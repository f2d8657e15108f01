/*
 * Runs the scene's season cycle, the four mode buttons and a few dialogs. Each frame, Update
 * repaints the mode buttons from modenum and calls getSeason. getSeason turns the seconds since
 * the first login kept by Game2LoadData into a season index and sends the countdown to Game2Timer.
 * A change of season starts ChangeSeasonAnime, which cross-fades the background and sky and swaps
 * the particle effects. Start sets nowseason to NON, so the first Update always plays that
 * animation once. Button dispatches on the pressed object's name and uses Input.enabled as a lock
 * while it runs.
 */
using UnityEngine;
using System.Collections;

public class Game2Controller : MonoBehaviour {

	[SerializeField]
	private float obj_w;
	[SerializeField]
	private float pos_top;
	[SerializeField]
	public SEASONNAME nowseason;
	[SerializeField]
	private int time_nextseason;
	[SerializeField]
	private Sprite[] bg_sprites;
	[SerializeField]
	private string[] skyname = new string[] { "back_haru_sora", "back_natsu_sora", "back_aki_sora", "back_fuyu_sora" };
	[SerializeField]
	private Game2LoadData gl;
	[SerializeField]
	private Game2Message ms;
	[SerializeField]
	private ParticleSystem ps_flower;
	[SerializeField]
	private ParticleSystem ps_reaf;
	[SerializeField]
	private ParticleSystem ps_snow;
	[SerializeField]
	private UI2DSprite bgmain;
	[SerializeField]
	private UI2DSprite bgSub;
	[SerializeField]
	private UISprite skyMain;
	[SerializeField]
	private UISprite skysub;
	[SerializeField]
	private GameObject fieldparam;
	[SerializeField]
	private Game2Timer timer;
	[SerializeField]
	private UISprite sp_seedn;
	[SerializeField]
	private UISprite sp_seedr;
	[SerializeField]
	private UISprite sp_watern;
	[SerializeField]
	private UISprite sp_waterr;
	
	public int modenum = 1;
	public Texture2D[] img_target = new Texture2D[20];

	[SerializeField]
	private GameObject go_newninjin;

	//初期化
	void Start() {
		//季節を初期化
		nowseason = SEASONNAME.NON;
		//最終ログインより前か
		if(!gl.checkLastLogin()){
			//メッセージを表示して報酬を加算
			ms.SetMessage1(2, gameObject, "addLoginBounus");
		}
			//BGM再生
			StartCoroutine(Game02AudioManager.instance.BGMPlay(Game02AudioManager.BGMTYPE.BGM_00));


		// The new-item marker is shown or hidden at startup from Game02Controller, and
		// openNewGetWindw turns it on later.
		if(Game02Controller.Instance.checkPictorialBookNewNinjin()){
			go_newninjin.SetActive(true);
		}else{
			go_newninjin.SetActive(false);
		}
	}
	public void setMessage(int n){
		ms.SetMessage(n);
	}
	/// <summary>
	/// Runs as the callback of the daily message that Start sets up, reached through the message
	/// window's button by method name. Saving today's date first makes checkLastLogin true for the
	/// rest of the day, so Start will not offer the bonus again until the date changes.
	/// </summary>
	public void addLoginBounus(){
		gl.saveLastLogin();
		gl.changeMonney(gl.price_bounus);
		StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_04));
	}
	
	// Update is called once per frame
	void Update () {
		
		// Buttons are repainted every frame, so a modenum set in Button shows on the next frame.
		changeSelectModeButtonColor();

		//季節の変化
		SEASONNAME season = getSeason();
		// getSeason also refreshes the timer every frame. The animation starts only when the
		// season index changes, and the first frame always counts as a change because Start set
		// NON.
		if(nowseason != season){
			nowseason = season;
			StartCoroutine("ChangeSeasonAnime");
		}
	}
	
	//時間を取得
	public int getTime(){
		// A zero first-login value counts as no elapsed time.
		if(gl.time_firstlogin == 0) return 0;
		// Ticks divided by TicksPerSecond gives seconds, while time_firstlogin is stored in minutes,
		// hence the *60. The result is elapsed seconds, e.g. 90 minutes after first login gives
		// 5400.
		long now = System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond;
		now -= (long)gl.time_firstlogin *60;
		// A clock set earlier than the first login also gives 0 rather than a negative count.
		if(now < 0) return 0;
		return (int)now;
	}

	public int getTimeMin(){
		// Whole minutes, truncated: 5400 s gives 90, and 5459 s still gives 90.
		int min = getTime ()/60;
		return min;
	}

	//季節を取得
	public SEASONNAME getSeason(){
		// Until the first-login time is known, the season is spring and the timer is not updated.
		if(gl.time_firstlogin == 0) return SEASONNAME.SPRING;
		int count = getTime();
		// Seconds left in the current season. With time_oneseason 10 and count 1500, this is 600 -
		// 1500 % 600 = 300.
		time_nextseason = (gl.time_oneseason * 60) - (count % (gl.time_oneseason * 60));
		int t = count / 60;
		if(t != 0){
			// Elapsed minutes divided by the season length, wrapped to 0..3. For example, 1500 s
			// is 25 minutes, 25 / 10 = 2, so FALL. Skipping this step when t is 0 yields the same
			// 0.
			t = ((t / gl.time_oneseason) % 4);
		}
		timer.changeTimer(time_nextseason, gl.time_oneseason * 60, t);
		switch(t){
			case 0:
				return SEASONNAME.SPRING;
			case 1:
				return SEASONNAME.SUMMER;
			case 2:
				return SEASONNAME.FALL;
			default:
				return SEASONNAME.WINTER;
		}
	}
	
	//季節変化アニメ
	IEnumerator ChangeSeasonAnime(){
		// num_sprite indexes both bg_sprites and skyname, so each needs entries 0..3 in spring,
		// summer, fall, winter order.
		int num_sprite = 0;
		ParticleSystem stopps = null;
		ParticleSystem startps = null;
		//色を変えて季節を変更
		if(nowseason == SEASONNAME.SPRING){
			ps_reaf.Stop();
			ps_reaf.Clear();
			stopps = ps_snow;
			startps = ps_flower;
		}else if( nowseason == SEASONNAME.SUMMER){
			num_sprite =1;
			ps_reaf.Stop();
			ps_reaf.Clear();
			ps_snow.Stop();
			ps_snow.Clear();
			stopps = ps_flower;
		}else if(nowseason == SEASONNAME.FALL){
			num_sprite =2;
			ps_flower.Stop();
			ps_flower.Clear();
			ps_snow.Stop();
			ps_snow.Clear();
			startps = ps_reaf;
		}else if(nowseason == SEASONNAME.WINTER){
			num_sprite = 3;
			ps_flower.Stop();
			ps_flower.Clear();
			stopps = ps_reaf;
			startps = ps_snow;
		}
		// The outgoing effect stops emitting at once, and its cap is reset to 200 so the fade
		// below can lower it by 2 each frame.
		if(stopps != null){
			stopps.Stop();
			stopps.maxParticles = 200;
		}
		// The new look goes on the sub layers behind the main ones, and fading the main layers
		// reveals it.
		bgSub.sprite2D = bg_sprites[num_sprite];
		skysub.spriteName = skyname[num_sprite];
		while(true){
			// Alpha drops 0.01 per frame, so a fade from full opacity takes about 100 frames. Over
			// that time the outgoing particle cap falls from 200 to near 0.
			float a = bgmain.color.a - 0.01f;
			if(a > 0f){
				bgmain.color = new Color(bgmain.color.r, bgmain.color.g, bgmain.color.b, a);
				skyMain.color = new Color(skyMain.color.r, skyMain.color.g, skyMain.color.b, a);
				if(stopps != null) stopps.maxParticles -= 2;
			}else{
				// Once the main layers are transparent, they take the new sprite and become opaque
				// again. Main and sub then match, ready for the next change.
				bgmain.sprite2D = bg_sprites[num_sprite];
				bgmain.color = new Color(bgmain.color.r, bgmain.color.g, bgmain.color.b, 1f);
				skyMain.spriteName = skyname[num_sprite];
				skyMain.color = new Color(skyMain.color.r, skyMain.color.g, skyMain.color.b, 1f);
				if(stopps != null) stopps.Clear();
				break;
			}
			yield return 0;
		}
		// The incoming effect starts only after the fade finishes.
		if(startps != null){
			startps.maxParticles = 1000;
			startps.Play();
		}
		
	}


	public void openGamefeat(){
	}

	//図鑑に登録
	public void openNewGetWindw(int num, GameObject callback, string functionName){
		ms.SetMessage2(num, callback, functionName, gl.names[num], gl.comments[num]);

		go_newninjin.SetActive(true);
		Game02Controller.Instance._carrotState[num].flagnum_get = 1;
	}


	//ボタンによる機能分け
	public IEnumerator Button(GameObject obj){
		Debug.Log("PushButton");
		// Input.enabled acts as a lock: a press while it is false is ignored, and each listed case
		// sets it back to true.
		if(!Input.enabled) yield break;
		Input.enabled = false;
		switch (obj.name) {
		case "Button_tane_n":
			StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
			modenum = 1;
			Input.enabled = true;
			break;
		case "Button_tane_r":
			StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
			modenum = 2;
			Input.enabled = true;
			break;
		case "Button_water_n":
			StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
			modenum = 3;
			Input.enabled = true;
			break;
		case "Button_water_r":
			StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_01));
			modenum = 4;
			Input.enabled = true;
			break;
		case "BackButton":
			Input.enabled = true;
			Game02Controller.Instance.onClickBackButton();

			break;
		case "Button_PictorialBook":
			Input.enabled = true;
			StartCoroutine(Game02AudioManager.instance.BGMStop());
			Game02Controller.Instance.onClickButton_PictorialBook(obj);
			
			break;
		case "Adfurikun":
		case "Adfurikun2":
			Game02Controller.Instance.showAdfuriWall();
			Input.enabled = true;
			break;
		default:
			break;
		}

		yield break;
	}

	//現在の選択モードでボタンの色を切り替え
	void changeSelectModeButtonColor(){
		// The button matching modenum is drawn white, and the other three are dimmed to 60% grey.
		Color selectedColor = new Color(0.6f,0.6f,0.6f);

		if(modenum == 1){
			sp_seedn.color = Color.white;
		}else{
			sp_seedn.color = selectedColor;
		}

		if(modenum == 2){
			sp_seedr.color = Color.white;
		}else{
			sp_seedr.color = selectedColor;
		}

		if(modenum == 3){
			sp_watern.color = Color.white;
		}else{
			sp_watern.color = selectedColor;
		}

		if(modenum == 4){
			sp_waterr.color = Color.white;
		}else{
			sp_waterr.color = selectedColor;
		}

	}

}
