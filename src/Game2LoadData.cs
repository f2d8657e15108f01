/*
 * Holds the game's tuning values and the player's saved state, and draws harvest results. Start
 * reads the money, first-login minute and last-login day from PlayerPrefs. It then parses the CSV
 * text resource game2data into per-target price, resist and 32 rate tables, taking id, name and
 * comment from Game02Controller's carrot states and the collected flag from PlayerPrefs.
 * Game2Controller reads time_firstlogin and time_oneseason to derive the season, and getTargetID
 * calls back gc.getTimeMin before picking from the table for the planting and harvest seasons.
 * changeMonney keeps money as a decimal saved as a string and rejects changes that would take it
 * below zero.
 */
using UnityEngine;
using System;
using System.Globalization;

public class Game2LoadData : MonoBehaviour {

	[SerializeField]
	private Game2Controller gc;

	//所持金
	public decimal monney;
	//初期金額
	[SerializeField]
	private int price_firstMoney = 600;
	//所持金保存キー
	string key_monney = "MONNEY";
	//最終ログイン日時保存キー
	string key_lastlogin = "LASTLOGIN";
	//初回ログイン日時保存キー
	string key_firstlogin = "FIRSTLOGIN";
	//ターゲット情報保存キー
	string key_get = "GETTARGET";


	//ターゲットの情報
	//ターゲットID
	public int[] id = new int[26];
	//ターゲットの名前
	public string[] names = new string[26];
	//ターゲットの説明文
	[Multiline(3)]
	public string[] comments = new string[26];

	//金額
	public int price_seed;
	public int price_seed2;
	public int price_water;
	public int price_water2;
	public int price_bounus;
	public int[] price = new int[26];
	//病気耐性
	public float[] resist = new float[26];
	//収穫時間(秒)
	public int time_needsprout;
	//水遣りの効果時間(分)
	public int time_wet;
	//収穫限界時間
	public int time_harvestlimit;
	//初回ログイン時刻
	public int time_firstlogin;
	//一つの季節の長さ(分)
	public int time_oneseason;
	//出現リスト
	public float[] spring_spring = new float[26];
	/// <summary>
	/// Tables are named by planting season, then harvest season. Each index is a target, and
	/// getTargetIDForList sums the entries as probabilities against one random value in 0..1.
	/// </summary>
	public float[] spring_summer = new float[26];
	public float[] spring_fall = new float[26];
	public float[] spring_winter = new float[26];
	public float[] summer_spring = new float[26];
	public float[] summer_summer = new float[26];
	public float[] summer_fall = new float[26];
	public float[] summer_winter = new float[26];
	public float[] fall_spring = new float[26];
	public float[] fall_summer = new float[26];
	public float[] fall_fall = new float[26];
	public float[] fall_winter = new float[26];
	public float[] winter_spring = new float[26];
	public float[] winter_summer = new float[26];
	public float[] winter_fall = new float[26];
	public float[] winter_winter = new float[26];

	/// <summary>
	/// The second set is used when getTargetID gets flag true, and is filled from columns 19 to 34
	/// of each CSV row.
	/// </summary>
	public float[] spring_spring2 = new float[26];
	public float[] spring_summer2 = new float[26];
	public float[] spring_fall2 = new float[26];
	public float[] spring_winter2 = new float[26];
	public float[] summer_spring2 = new float[26];
	public float[] summer_summer2 = new float[26];
	public float[] summer_fall2 = new float[26];
	public float[] summer_winter2 = new float[26];
	public float[] fall_spring2 = new float[26];
	public float[] fall_summer2 = new float[26];
	public float[] fall_fall2 = new float[26];
	public float[] fall_winter2 = new float[26];
	public float[] winter_spring2 = new float[26];
	public float[] winter_summer2 = new float[26];
	public float[] winter_fall2 = new float[26];
	public float[] winter_winter2 = new float[26];
	//出現数
	public int targetnum_timeout;
	//最終ログイン時刻
	public int lastlogin;
	//時間切れターゲットのID
	public int id_timeouttarget;
	//ターゲットの最大数
	public int max_target;
	public Game2Score score;

	//取得フラグ
	public int[] flag_get = new int[26];

	//初期化
	void Start () {
		// Days are compared as yyyyMMdd integers, which sort in calendar order. A saved day later
		// than today resets the first login to now and the last login to today, so elapsed time
		// returns to 0 and the season cycle restarts at spring.
		if(getLastlogin() > int.Parse(System.DateTime.Now.ToString("yyyyMMdd"))){
			//初回ログイン時刻の修正
			time_firstlogin = (int)(System.DateTime.Now.Ticks/System.TimeSpan.TicksPerMinute);
			PlayerPrefs.SetInt(key_firstlogin, time_firstlogin);
			setLastLogin();
			PlayerPrefs.Save();
		}
		//お金
		if(PlayerPrefs.HasKey(key_monney)){
			//読み込み
			string loadMonney = PlayerPrefs.GetString(key_monney);
			// A present but empty string is read as 0.
			if(loadMonney == null || loadMonney.Length == 0) {
				loadMonney = "0";
			}
			//decimalに変更
			monney = Convert.ToDecimal(loadMonney);
			if(score != null) score.changeShowMonney(monney);
			
		}else{
			// With no saved balance, the player starts with price_firstMoney.
			monney = price_firstMoney;
			if(score != null) score.changeShowMonney(monney);
		}
		//時刻
		time_firstlogin = PlayerPrefs.GetInt(key_firstlogin);
		//初めて遊ぶならば時間を登録
		if(time_firstlogin <= 0){
			// GetInt yields 0 for a missing key, so a first run stores the current minute count
			// taken from DateTime ticks.
			time_firstlogin = (int)(System.DateTime.Now.Ticks/System.TimeSpan.TicksPerMinute);
			PlayerPrefs.SetInt(key_firstlogin, time_firstlogin);
		}

		//デバッグ用季節長さやすごい人の増減
		if(PlayerPrefs.HasKey("SENDSNS")){
			// Season length is cut to 60% and truncated: 30 minutes becomes 18, and 25 becomes 15.
			time_oneseason = (int)(time_oneseason * 0.6f);
			Debug.Log ("snsflag true");
		}
		//ターゲットの情報を読み込み
		string tex = "textdata/game2data";
		TextAsset txt = Instantiate(Resources.Load(tex)) as TextAsset;
		//テキストファイルの中身を1行ずつに分けて配列に代入
		string str	= txt.text;	//テキストファイルの中身を変数に格納
		// Splitting on both CR and LF with empty entries removed gives the same lines for CRLF and
		// LF files. Blank lines are dropped rather than counted.
		string[] line = str.Split(new[]{'\r','\n'}, StringSplitOptions.RemoveEmptyEntries);	//1行毎に区切って配列「line」に代入

		max_target = line.Length-1;

		for( int i = 0; i < id.Length; i++){
			//指定個数を読んだら終わり

			if(i >=  max_target)
				break;

			string[] data = line[i+1].Split(new[]{','});	//1行毎にデータを区切って配列データに代入
			// Column 0 is not read. Columns 1 and 2 are price and resist, 3 to 18 the first rate
			// set and 19 to 34 the second, so each row needs at least 35 fields or indexing
			// throws.
			int cutnum = 1;
			
			// Id, name and comment come from Game02Controller's carrot state at the same index, so
			// its order must follow the CSV rows.
			id[i] = Game02Controller.Instance._carrotState[i].id;
			names[i] = Game02Controller.Instance._carrotState[i].name;

			comments[i] = Game02Controller.Instance._carrotState[i].comment;

			price[i] = int.Parse(data[cutnum++]);
			// InvariantCulture makes a dot the decimal separator whatever the device locale.
			resist[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);

			spring_spring[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			spring_summer[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			spring_fall[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			spring_winter[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			
			summer_spring[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			summer_summer[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			summer_fall[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			summer_winter[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			
			fall_spring[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			fall_summer[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			fall_fall[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			fall_winter[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			
			winter_spring[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			winter_summer[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			winter_fall[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			winter_winter[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			
			spring_spring2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			spring_summer2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			spring_fall2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			spring_winter2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			
			summer_spring2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			summer_summer2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			summer_fall2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			summer_winter2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			
			fall_spring2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			fall_summer2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			fall_fall2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			fall_winter2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			
			winter_spring2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			winter_summer2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			winter_fall2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			winter_winter2[i] = float.Parse(data[cutnum++], CultureInfo.InvariantCulture);
			
			//取得状態をロード
			if(PlayerPrefs.HasKey(key_get + id[i])){
				//読み出し
				flag_get[i] = PlayerPrefs.GetInt(key_get + id[i]);
			}else{
				// The collected flag is keyed by key_get plus the target id, not the row index. A
				// missing key means not collected.
				flag_get[i] = 0;
			}
		}
		
		txt = null;
		
		// With the copy's reference dropped, unused assets, including the loaded text, can be
		// released.
		Resources.UnloadUnusedAssets();
	}

	//お金の変動
	public bool changeMonney(int n){

		// While the balance is zero, it is re-read from PlayerPrefs first, so a call made before
		// the saved amount is loaded picks it up. A genuinely saved zero stays zero.
		if(monney == decimal.Zero){
			string loadMonney = PlayerPrefs.GetString(key_monney);
			if(loadMonney == null || loadMonney.Length == 0) {
				loadMonney = "0";
			}
			//decimalに変更
			monney = Convert.ToDecimal(loadMonney);
		}
		//正の場合
		if(n > 0){
			//オーバーフロー対策
			if(monney > decimal.MaxValue - n){
				// Adding would pass decimal's range, so the balance saturates at decimal.MaxValue
				// instead.
				monney = decimal.MaxValue;
			}else{
				monney = monney +n;
			}
			//負の場合
		}else{
			// Zero and negative changes land here. A result below zero returns false and saves
			// nothing. With a balance of 100, n = -150 returns false, and n = -100 leaves 0 and
			// returns true.
			if(monney + n < 0){
				return false;
			}
			monney = monney  + n;
		}
		//保存
		PlayerPrefs.SetString (key_monney, Convert.ToString(monney));
		score.changeShowMonney(monney);
		return true;
	}

	//最終ログイン時刻の取得
	public int getLastlogin(){
		// Returns the stored yyyyMMdd day, or 0 when none was saved, and keeps it in lastlogin.
		lastlogin = PlayerPrefs.GetInt(key_lastlogin);
		return lastlogin;
	}
	//最終ログイン時刻の登録
	public void setLastLogin(){
		// yyyyMMdd as an integer, the same form checkLastLogin compares against.
		int today = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
		PlayerPrefs.SetInt(key_lastlogin, today);
	}
	//最終ログイン日時の確認
	public bool checkLastLogin(){
		lastlogin = PlayerPrefs.GetInt(key_lastlogin);
		// True only when the saved day equals today. A missing key reads as 0 and gives false.
		int today = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
		//もし最終ログインの記録でなかったらfalseを返す
		if(today != lastlogin) return false;
		return true;
	}

	//最終ログイン日時を保存
	public void saveLastLogin(){
		int today = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
		PlayerPrefs.SetInt(key_lastlogin, today);
	}

	//ターゲットをランダム変数を使用して生成
	public int getTargetID(int time, SEASONNAME plant_season, SEASONNAME hearvest_season, bool flag){
		
		//現在時刻で収穫する時間を過ぎていたら
		if(time + time_harvestlimit < gc.getTimeMin()){
			//ダミーを返す
			return id_timeouttarget;
		}

		// The harvest-limit check above works in minutes since first login. With time 100 and
		// time_harvestlimit 60, a current minute of 161 returns id_timeouttarget, while 160 still
		// draws. flag false picks from the first rate set and true from the set ending in 2,
		// chosen by planting season, then harvest season.
		if(!flag){
			if(plant_season == SEASONNAME.SPRING){
				if(hearvest_season == SEASONNAME.SPRING){
					return getTargetIDForList(spring_spring);
				}else if(hearvest_season == SEASONNAME.SUMMER){
					return getTargetIDForList(spring_summer);
				}
				else if(hearvest_season == SEASONNAME.FALL){
					return getTargetIDForList(spring_fall);
				}
				else if(hearvest_season == SEASONNAME.WINTER){
					return getTargetIDForList(spring_winter);
				}
			}else if(plant_season == SEASONNAME.SUMMER){
				if(hearvest_season == SEASONNAME.SPRING){
					return getTargetIDForList(summer_spring);
				}else if(hearvest_season == SEASONNAME.SUMMER){
					return getTargetIDForList(summer_summer);
				}
				else if(hearvest_season == SEASONNAME.FALL){
					return getTargetIDForList(summer_fall);
				}
				else if(hearvest_season == SEASONNAME.WINTER){
					return getTargetIDForList(summer_winter);
				}
			}else if(plant_season == SEASONNAME.FALL){
				if(hearvest_season == SEASONNAME.SPRING){
					return getTargetIDForList(fall_spring);
				}else if(hearvest_season == SEASONNAME.SUMMER){
					return getTargetIDForList(fall_summer);
				}
				else if(hearvest_season == SEASONNAME.FALL){
					return getTargetIDForList(fall_fall);
				}
				else if(hearvest_season == SEASONNAME.WINTER){
					return getTargetIDForList(fall_winter);
				}
			}else if(plant_season == SEASONNAME.WINTER){
				if(hearvest_season == SEASONNAME.SPRING){
					return getTargetIDForList(winter_spring);
				}else if(hearvest_season == SEASONNAME.SUMMER){
					return getTargetIDForList(winter_summer);
				}
				else if(hearvest_season == SEASONNAME.FALL){
					return getTargetIDForList(winter_fall);
				}
				else if(hearvest_season == SEASONNAME.WINTER){
					return getTargetIDForList(winter_winter);
				}
			}
		}else{
			

			if(plant_season == SEASONNAME.SPRING){
				if(hearvest_season == SEASONNAME.SPRING){
					return getTargetIDForList(spring_spring2);
				}else if(hearvest_season == SEASONNAME.SUMMER){
					return getTargetIDForList(spring_summer2);
				}
				else if(hearvest_season == SEASONNAME.FALL){
					return getTargetIDForList(spring_fall2);
				}
				else if(hearvest_season == SEASONNAME.WINTER){
					return getTargetIDForList(spring_winter2);
				}
			}else if(plant_season == SEASONNAME.SUMMER){
				if(hearvest_season == SEASONNAME.SPRING){
					return getTargetIDForList(summer_spring2);
				}else if(hearvest_season == SEASONNAME.SUMMER){
					return getTargetIDForList(summer_summer2);
				}
				else if(hearvest_season == SEASONNAME.FALL){
					return getTargetIDForList(summer_fall2);
				}
				else if(hearvest_season == SEASONNAME.WINTER){
					return getTargetIDForList(summer_winter2);
				}
			}else if(plant_season == SEASONNAME.FALL){
				if(hearvest_season == SEASONNAME.SPRING){
					return getTargetIDForList(fall_spring2);
				}else if(hearvest_season == SEASONNAME.SUMMER){
					return getTargetIDForList(fall_summer2);
				}
				else if(hearvest_season == SEASONNAME.FALL){
					return getTargetIDForList(fall_fall2);
				}
				else if(hearvest_season == SEASONNAME.WINTER){
					return getTargetIDForList(fall_winter2);
				}
			}else if(plant_season == SEASONNAME.WINTER){
				if(hearvest_season == SEASONNAME.SPRING){
					return getTargetIDForList(winter_spring2);
				}else if(hearvest_season == SEASONNAME.SUMMER){
					return getTargetIDForList(winter_summer2);
				}
				else if(hearvest_season == SEASONNAME.FALL){
					return getTargetIDForList(winter_fall2);
				}
				else if(hearvest_season == SEASONNAME.WINTER){
					return getTargetIDForList(winter_winter2);
				}
			}
		}
		// Reached only when either season is none of the four, such as NON, giving target 0.
		return 0;
	}

	//リストに合わせて一つ選ぶ
	int getTargetIDForList(float[] ratelist){
		// Weighted draw: the running total of entries from max_target-1 down to 1 is checked
		// against one random value in 0..1. For example, with max_target 3, ratelist[2] = 0.3,
		// ratelist[1] = 0.5 and rnd 0.6, index 2 gives 0.3 and index 1 gives 0.8, so 1 is
		// returned.
		float rnd = UnityEngine.Random.value;
		float t_now = 0f;
		// Index 0 is never summed. It is the result whenever the totals stay below rnd, such as
		// rates adding to 0.8 with rnd 0.9.
		for(int i = max_target-1; i > 0; i--){
			t_now += ratelist[i];
			if(t_now >= rnd){
				return i;
			}
		}
		return 0;
	}

	//ゲット数の変更
	public void changeGetState(int num){
		// A stored nonzero value is kept as it is. Only a missing or zero entry is set to 1 and
		// saved under the target's id key.
		if(PlayerPrefs.HasKey(key_get + id[num])){
			flag_get[num] = PlayerPrefs.GetInt(key_get + id[num]);
			if(flag_get[num] == 0){
				flag_get[num] = 1;
				PlayerPrefs.SetInt(key_get + id[num], flag_get[num]);
			}
		}else{
			flag_get[num] = 1;
			PlayerPrefs.SetInt(key_get + id[num], flag_get[num]);
		}
	}
}
