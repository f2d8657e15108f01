/*
 * Plays background music and sound effects through one shared instance that lasts across scenes.
 * Awake fills two lookup tables from the inspector arrays and adds audio sources to this object.
 * Two sources are for music: index 0 plays an intro once and index 1 plays the looping track.
 * There is one more source for each sound-effect type. Callers run the play and stop methods with
 * StartCoroutine. When the app pauses, the music stops and the scene name is kept, so on resume
 * the loop restarts only in that same scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

//サウンドマネージャー
public class Game02AudioManager : MonoBehaviour
{
	//シングルトンを実装	
	private static Game02AudioManager instance_;

    public static Game02AudioManager instance { get { return instance_; } protected set { instance_ = value; } }

	//BPGです・
	public enum BGMTYPE
	{
		BGM_00	= 0,
		Max
	};

	//SEです
	public enum SETYPE
	{
		SE_01 =0,
		SE_02,
		SE_03,
		SE_04,
		SE_05,
		SE_06,
		Max
	};

	[System.Serializable]
	public class BGMPram
	{
		public BGMTYPE bgmType;
		public AudioClip clip;
	}
	public BGMPram[] BGM_Parameter;

	[System.Serializable]
	public class SEPram
	{
		public SETYPE seType;
		public AudioClip clip;
	}

	//SE
	public SEPram[] SE_Parameter;

	//一時停止時のシーン名
	private string sceneName;

	//2つの場合にBGMが出力 ?
	AudioSource[] BGMSource = new AudioSource[2];
	//SE6つのAudioSource
	AudioSource[] SESource = new AudioSource[(int)SETYPE.Max];

	//dictionary = 連想配列{key,value}
	Dictionary<BGMTYPE, AudioClip> BGMDic = new Dictionary<BGMTYPE, AudioClip>();
	Dictionary<SETYPE, AudioClip> SEDic = new Dictionary<SETYPE, AudioClip>();

	void Awake ()
	{
		if( instance_ == null ){
			instance_ = this ;
			DontDestroyOnLoad( this );
		} else {
			Destroy (this.gameObject);
		}

		// Entries are keyed by type, so if a type appears twice, the clip of the last entry wins.
		foreach( BGMPram b in BGM_Parameter ) {
			BGMDic[ b.bgmType ] = b.clip;
		}

		foreach( SEPram s in SE_Parameter ) {
			SEDic[ s.seType ] = s.clip;
		}

		for( int i = 0; i < BGMSource.Length; i++ ) {
			BGMSource[i] = this.gameObject.AddComponent<AudioSource>();
			BGMSource[i].playOnAwake = false;
		}
		BGMSource[0].loop = false;
		BGMSource[1].loop = true;


		for( int j = 0; j < SESource.Length; j++ ) {
			SESource[j] = this.gameObject.AddComponent<AudioSource>();
			// Every SETYPE value below Max is looked up here, so SE_Parameter needs an entry for
			// each type or the lookup throws.
			SESource[j].clip = SEDic[ (SETYPE)j ];
		}
	}

	void Start ()
	{
		LoadBGMVolume ();
	}

	//１つのBGM再生
	public IEnumerator BGMPlay( BGMTYPE type ) {
		// If the requested clip is already on the looping source, the method returns early and the
		// music is not restarted.
		if(BGMDic[type] == BGMSource[1].clip){
			yield break;
		}
		
		BGMSource[1].clip = BGMDic[type];
		BGMSource[1].Play();
		yield return 0;
	}
	//イントロ付き２つのBGM再生
	public IEnumerator LoopPointBGMPlay( BGMTYPE intro, BGMTYPE loop ){
		if(BGMDic[intro] == BGMSource[0].clip){
			yield break;
		}
		
		BGMSource[0].clip = BGMDic[intro];
		BGMSource[1].clip = BGMDic[loop];
		
		BGMSource[0].Play();
		BGMSource[1].time = 0;
		// The loop starts once the intro clip's length has passed. For example, a 4.5 second intro
		// makes the loop begin 4.5 seconds after the intro's Play.
		BGMSource[1].PlayDelayed(BGMSource[0].clip.length);
		
		yield return 0;		
	}

	//BGM止める。
	public IEnumerator BGMStop(){
		for(int i = 0; i < BGMSource.Length; i++) {
			BGMSource[i].Stop();
			BGMSource[i].clip = null;
		}
		yield return 0;
	}

	//音量式
    public void LoadBGMVolume()
    {
        for (int i = 0; i < BGMSource.Length; i++)
        {
            BGMSource[i].volume = 0.5f;
        }
    }

	//1sec以下のSE（効果音）
	public IEnumerator oneshotSEPlay(SETYPE type){
		// Each type has its own source, indexed by the enum value. Replaying an effect restarts
		// it, while different effects can overlap.
		SESource[(int)type].clip = SEDic[type];
		SESource[(int)type].loop = false;
		SESource[(int)type].Play();
		
		yield return 0;
	}
	//1sec以下のSE(効果音難度5 > レインボーニャン)
	public IEnumerator startLoopSEPlay(SETYPE type){
		SESource[(int)type].clip = SEDic[type];
		SESource[(int)type].loop = true;
        SESource[(int)type].volume = 1;
		SESource[(int)type].Play();

		yield return 0;
	}
	//1sec以下のSE (効果音難度5 > レインボーニャン　をとめる。
	public IEnumerator stopLoopSEPlay(SETYPE type){
		SESource[(int)type].Stop();

		yield return 0;
	}

	public bool isSEPlaying(SETYPE type){
		//.isPlayingは再生中,パーズ中　>　ゲーム内の音楽が鳴っているか check
		return SESource[(int)type].isPlaying;
	}

	//アプリの一時停止・再開処理
	void OnApplicationPause(bool bPause)
	{
		if (bPause)
		{
			BGMSource[0].Stop();
			BGMSource[1].Stop();
			//シーン名を取得
			sceneName = Application.loadedLevelName;
		}
		else if (!bPause)
		{
			StartCoroutine(StartBGM());
		}
	}
	IEnumerator StartBGM()
	{
		// Waits one second after resume, then compares the loaded scene with the one saved at
		// pause. If the scene differs, the music stays stopped.
		yield return new WaitForSeconds(1);
		//今いるシーンが前いたのと同じならBGMをだす
		if (Application.loadedLevelName != sceneName) yield break;

		float introTime = 0;
		if (introTime != 0)
		{
			BGMSource[0].Play();
			BGMSource[1].time = 0;
			BGMSource[1].PlayDelayed(BGMSource[0].clip.length);
		}
		else
		{
			BGMSource[1].Play();
		}

		yield return 0;
	}
}
