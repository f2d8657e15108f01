/*
 * Runs one growing plot in a planting game: a click plants a paid seed, paid waterings count
 * needwater down, and once it reaches zero the plot sprouts and turns harvestable
 * gl.time_needsprout minutes after the last watering. The PLANTSTATE in state decides what OnClick
 * and Update do. time_plant, time_sprout, needwater and time_addwater are written to PlayerPrefs
 * under this object's name, and load rebuilds state and visuals from them on Start. Each visual
 * change is a coroutine tween that ends by calling tweenFunc with a code, which chains the next
 * step, clears flag_effect or resets the plot. A harvest goes canHarvestEffect, pullFinish,
 * tweenPullFinish, endNewMessage, then tween codes 4, 5 and 10, paying gl.price for the target
 * chosen by getTargetID.
 */
using UnityEngine;
using System.Collections;

public class FieldController : MonoBehaviour
{
    /// <summary>
    /// スクリプト
    /// </summary>
    [SerializeField] private Game2LoadData gl;

    [SerializeField] private Game2Controller gc;

    /// <summary>
    /// 各種番号
    /// </summary>
    [SerializeField] private PLANTSTATE state;

    /// <summary>
    /// Minute stamp from gc.getTimeMin() taken at planting; -1 after init marks an empty plot, and
    /// load then leaves the plot in NON.
    /// </summary>
    [SerializeField] private int time_plant;

    /// <summary>
    /// Minute stamp of sprouting, or -1 before it; load treats any value above -1 as already
    /// sprouted, and getTargetID uses it for the harvest-limit check and passes it to
    /// gl.getTargetID.
    /// </summary>
    [SerializeField] private int time_sprout;

    [SerializeField] private SEASONNAME season_plant;

    /// <summary>
    /// Harvest target index into gl.price, gl.resist, gl.id, gl.flag_get and gc.img_target. init
    /// sets it to 1, which getTargetID reads as not yet chosen; first-boot plots use 0, and ids 10
    /// and 15 get special handling in tweenPullFinish and endNewMessage.
    /// </summary>
    [SerializeField] private int num_targetid;

    [SerializeField] private int num_field;

    [SerializeField] private int num_point;

    /// <summary>
    /// 位置
    /// </summary>
    [SerializeField] private Vector3 pos_targetinitdef = new Vector3(0, -24, 0);

    [SerializeField] private Vector3 pos_targetsmolldef = new Vector3(0, -17, 0);

    [SerializeField] private Vector3 pos_targetbigdef = new Vector3(0, -11, 0);

    [SerializeField] private Vector3 pos_coversmolldef = new Vector3(0, -9, 0);

    [SerializeField] private Vector3 pos_coverbigdef = new Vector3(0, 8, 0);

    /// <summary>
    /// End point of the harvest fly-out for ordinary targets; endNewMessage subtracts this field's
    /// local position from it.
    /// </summary>
    [SerializeField] private Vector3 pos_harvestend;

    [SerializeField] private Vector3 pos_bodydef = new Vector3(0, -20, 0);

    /// <summary>
    /// Height that init restores on uw_body_top; tween code 7 copies uw_body_top's height onto
    /// uw_body.
    /// </summary>
    [SerializeField] private int h_bodytop = 36;

    [SerializeField] private Vector3 pos_seeddef = new Vector3(0, 44, 0);

    [SerializeField] private Vector3 pos_seedplant = new Vector3(0, 5, 0);

    /// <summary>
    /// ゲームオブジェクト
    /// </summary>
    [SerializeField] private GameObject go_cover;

    [SerializeField] private GameObject go_target;

    [SerializeField] private UISprite sp_target;

    [SerializeField] private GameObject go_body_top;

    [SerializeField] private UITexture tx_body_top;

    [SerializeField] private UIWidget uw_body_top;

    [SerializeField] private GameObject go_body;

    [SerializeField] private UIWidget uw_body;

    [SerializeField] private UITexture tx_body;

    [SerializeField] private GameObject go_bg;

    /// <summary>
    /// True while an animation runs; OnClick ignores clicks until a tween ending in code 1, 2 or 3
    /// clears it, or effectEnd is called.
    /// </summary>
    [SerializeField] private bool flag_effect;

    /// <summary>
    /// タネ関連
    /// </summary>
    [SerializeField] private GameObject go_seed;

    [SerializeField] private UISprite sp_seed;

    [SerializeField] private GameObject go_pouch;

    [SerializeField] private UISprite sp_pouch;

    [SerializeField] private GameObject go_water;

    [SerializeField] private UISprite sp_water;

    /// <summary>
    /// 0 for the seed bought in mode 1 and 1 for the other seed; it picks normal or rare sprites
    /// and is passed to gl.getTargetID as the rare flag.
    /// </summary>
    [SerializeField] private int num_seedrarity;

    [SerializeField] private GameObject go_coverunder;

    [SerializeField] private GameObject go_wet;

    /// <summary>
    /// 水やり関連
    /// </summary>
    [SerializeField] private int needwater_max = 6;

    /// <summary>
    /// Water still needed before sprouting, counting down from needwater_max. A mode 3 watering
    /// takes 3 and any other water mode takes 6, so from 6 the plot needs two mode 3 waterings or
    /// one other. Values 4 to 6 still show the seed, 1 to 3 show the small target, and 0 or below
    /// means sprouted.
    /// </summary>
    [SerializeField] private int needwater = 6;

    /// <summary>
    /// gc.getTime() stamp of the last watering, or 0 when none is pending; both the wet-soil timer
    /// and the sprout timer count from it, and Update clears it when the relevant timer runs out.
    /// </summary>
    [SerializeField] private int time_addwater;

    /// <summary>
    /// Seconds of wet-soil display left, always recomputed from time_addwater rather than counted
    /// down.
    /// </summary>
    [SerializeField] private int time_wetcount;

    [SerializeField] private GameObject go_labelharvest;

    /// <summary>
    /// その他
    /// </summary>
    private int depth_target;

    /// <summary>
    /// Set only for Field4, Field5 and Field6 when no save exists, and load then starts them
    /// harvestable. While it is true, getTargetID returns 0; tween code 5 clears it after the
    /// reward.
    /// </summary>
    [SerializeField] private bool _firstBoot;

    /// <summary>
    /// depth_target has to be read from sp_target before init, because init and changeMaskSetting
    /// write depths relative to it; init then resets every visual, and load lays any saved progress
    /// over that.
    /// </summary>
    void Start()
    {
        // 深さ
        depth_target = sp_target.depth;
        // Resulting depth order, front to back: pouch and watering can at +1, target at 0, seed
        // and body top at -1 and -2 only while changeMaskSetting(true) is in effect, wet patch -3,
        // cover -4, cover underlay -5; with the mask off, seed and body top drop to -6 and -7
        // behind the soil.
        sp_pouch.depth = (depth_target + 1);
        sp_water.depth = (depth_target + 1);
        UISprite sp_cover = go_cover.transform.GetComponent<UISprite>();
        sp_cover.depth = (depth_target - 4);
        sp_cover = go_coverunder.transform.GetComponent<UISprite>();
        sp_cover.depth = (depth_target - 5);
        UITexture tx_wet = go_wet.transform.GetComponent<UITexture>();
        tx_wet.depth = (depth_target - 3);
        this.init();
        this.load();
    }

    /// <summary>
    /// 状態保存
    /// </summary>
    private void save()
    {
        // Keys are the object name plus a suffix, so each field needs a distinct name. state
        // itself is not stored; load derives it from these values. After init the -1 times are
        // stored too, which later keeps load in its empty-plot path.
        PlayerPrefs.SetInt(this.name + "TIMEPLANT", time_plant);
        PlayerPrefs.SetInt(this.name + "TIMESPROUT", time_sprout);
        PlayerPrefs.SetInt(this.name + "SEASONPLANT", (int)season_plant);
        PlayerPrefs.SetInt(this.name + "NEEDWATER", needwater);
        PlayerPrefs.SetInt(this.name + "SEEDRARITY", num_seedrarity);
        PlayerPrefs.SetInt(this.name + "TIMEADDWATER", time_addwater);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 状態読込
    /// </summary>
    private void load()
    {
        // Without the TIMEPLANT key nothing was saved under this name, so only Field4, Field5 and
        // Field6 get a starting harvestable plot. With the key, the branches below rebuild state,
        // and a saved time_plant and time_sprout of -1 match none of them, leaving init's NON
        // state.
        if (PlayerPrefs.HasKey(this.name + "TIMEPLANT"))
        {
            time_plant = PlayerPrefs.GetInt(this.name + "TIMEPLANT");
            time_sprout = PlayerPrefs.GetInt(this.name + "TIMESPROUT");
            // The season is stored as its int value and mapped back through convertSeasonName.
            int sn = PlayerPrefs.GetInt(this.name + "SEASONPLANT");
            season_plant = this.convertSeasonName(sn);
            needwater = PlayerPrefs.GetInt(this.name + "NEEDWATER");
            num_seedrarity = PlayerPrefs.GetInt(this.name + "SEEDRARITY");
            time_addwater = PlayerPrefs.GetInt(this.name + "TIMEADDWATER");
            // Sprouted plot: watering is finished, so needwater is forced to 0 whatever was saved.
            if (time_sprout > -1)
            {
                // 芽吹き状態か調査
                needwater = 0;
                if(this.time_addwater > 0)
                {
                    // Example: gl.time_wet 5 gives 300 seconds; with a watering at 1000 and
                    // gc.getTime() at 1200, 100 seconds of wetness remain.
                    time_wetcount = gl.time_wet * 60 - (gc.getTime() - time_addwater);
                    // As in Update, harvest comes once gl.time_needsprout minutes have passed since
                    // the last watering. Comparing against 1 rather than 0 treats the last second as
                    // already passed, so a plot restored at that edge goes straight to harvest.
                    if (gl.time_needsprout * 60 - (gc.getTime() - time_addwater) <= 1)
                    {
                        time_addwater = 0;
                        state = PLANTSTATE.HARVEST;
                        // ・収穫可能表現
                        StartCoroutine("canHarvestEffect");
                        // Saving stores time_addwater 0, so the next load takes the direct harvest
                        // branch.
                        save();
                    }
                    else
                    {
                        // Still growing: the wet patch, mask depths, half-buried cover and small
                        // target are shown again, and tween code 2 starts the target's
                        // rotationEffect. Update finishes the countdown from here.
                        state = PLANTSTATE.SPROUT;
                        StartCoroutine(this.tweenObj(go_wet, Vector3.one, go_wet.transform.localPosition, 0.5f, 0.0f, 0));
                        changeMaskSetting(true);
                        // ・ちょっと土被る
                        StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.7f, pos_coversmolldef, 0.5f, 0.0f, 0));
                        go_coverunder.SetActive(true);
                        // ・ブロック
                        StartCoroutine(this.tweenObj(go_target, Vector3.one * 0.6f, pos_targetsmolldef, 0.5f, 0.0f, 2));
                        StartCoroutine(this.tweenObj(go_body_top, Vector3.one * 0.6f, go_body_top.transform.localPosition, 0.5f, 0.0f, 0));
                    }
                }
                else
                {
                    // Sprouted with no pending watering means the sprout countdown already
                    // finished and cleared time_addwater, so the plot is harvestable.
                    state = PLANTSTATE.HARVEST;
                    StartCoroutine("canHarvestEffect");
                }
            }
            else if (time_plant > -1)
            {
                // Planted but never watered: the seed is shown dropping into the soil, and tween
                // code 1 clears flag_effect.
                if (needwater == needwater_max)
                {
                    state = PLANTSTATE.PLANT;
                    // ・ブロック
                    go_seed.SetActive(true);
                    if (num_seedrarity == 0)
                        sp_seed.spriteName = "tane_nomal";
                    else
                        sp_seed.spriteName = "tane_rea";
                    go_seed.transform.localPosition = pos_seeddef;
                    StartCoroutine(this.tweenObj(go_seed, Vector3.one, pos_seedplant, 0.5f, 0.0f, 1));
                    // ・ちょっと土被る
                    StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.7f, pos_coversmolldef, 0.4f, 0.1f, 0));
                    go_coverunder.SetActive(true);
                }
                else if (time_addwater > 0)
                {
                    // Watered, with the last watering still timed; needwater at 0 or below means
                    // that watering finished the need.
                    if (needwater <= 0)
                    {
                        time_wetcount = gl.time_wet * 60 - (gc.getTime() - time_addwater);
                        // Same one-second threshold as in the sprouted branch above.
                        if (gl.time_needsprout * 60 - (gc.getTime() - time_addwater) <= 1)
                        {
                            state = PLANTSTATE.HARVEST;
                            StartCoroutine("canHarvestEffect");
                            time_addwater = 0;
                            save();
                        }
                        else
                        {
                            state = PLANTSTATE.SPROUT;
                            // time_sprout was -1 on this path, so it is stamped with the current
                            // minute; it is written out on the next save.
                            time_sprout = gc.getTimeMin();
                            StartCoroutine(this.tweenObj(go_wet, Vector3.one, go_wet.transform.localPosition, 0.5f, 0.0f, 0));
                            changeMaskSetting(true);
                            // ・ちょっと土被る
                            StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.7f, pos_coversmolldef, 0.5f, 0.0f, 0));
                            go_coverunder.SetActive(true);
                            // ・ブロック
                            StartCoroutine(this.tweenObj(go_target, Vector3.one * 0.6f, pos_targetsmolldef, 0.5f, 0.0f, 2));
                            StartCoroutine(this.tweenObj(go_body_top, Vector3.one * 0.6f, go_body_top.transform.localPosition, 0.5f, 0.0f, 0));
                        }
                    }
                    else
                    {
                        // Still needs water; the wet patch is shown only while more than one
                        // second of time_wetcount is left.
                        state = PLANTSTATE.WATER;
                        time_wetcount = gl.time_wet * 60 - (gc.getTime() - time_addwater);
                        if (time_wetcount > 1)
                        {
                            StartCoroutine(this.tweenObj(go_wet, Vector3.one, go_wet.transform.localPosition, 0.5f, 0.0f, 0));
                            changeMaskSetting(true);
                        }
                        // Three or less remaining means one partial watering has happened, so the
                        // small target replaces the seed.
                        if (needwater <= 3)
                        {
                            // ・ちょっと土被る
                            StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.7f, pos_coversmolldef, 0.5f, 0.0f, 0));
                            go_coverunder.SetActive(true);
                            // ・ブロック
                            StartCoroutine(this.tweenObj(go_target, Vector3.one * 0.6f, pos_targetsmolldef, 0.5f, 0.0f, 1));
                            StartCoroutine(this.tweenObj(go_body_top, Vector3.one * 0.6f, go_body_top.transform.localPosition, 0.5f, 0.0f, 0));
                        }
                        else
                        {
                            // ・ブロック
                            go_seed.SetActive(true);
                            if (num_seedrarity == 0)
                                sp_seed.spriteName = "tane_nomal";
                            else
                                sp_seed.spriteName = "tane_rea";
                            // ・ちょっと土被る
                            go_coverunder.SetActive(true);
                            // The seed is briefly activated to read its current z, which the tween
                            // target then keeps. It is deactivated again before tweenObj, which
                            // reactivates it when the tween starts.
                            go_seed.SetActive(true);
                            pos_seedplant = new Vector3(pos_seedplant.x, pos_seedplant.y, go_seed.transform.localPosition.z);
                            go_seed.SetActive(false);
                            StartCoroutine(this.tweenObj(go_seed, Vector3.one, pos_seedplant, 0.5f, 0.0f, 1));
                            StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.7f, pos_coversmolldef, 0.4f, 0.1f, 0));
                        }
                    }
                }
                else if (needwater <= 0)
                {
                    // The water need is met but no watering timer is left, so the plot is treated
                    // as sprouted now and made harvestable.
                    state = PLANTSTATE.HARVEST;
                    time_sprout = gc.getTimeMin();
                    StartCoroutine("canHarvestEffect");
                }
                else
                {
                    // Partly watered with the wet timer already cleared: the same visuals as
                    // above, without the wet patch.
                    state = PLANTSTATE.WATER;
                    if (needwater <= 3)
                    {
                        // ・ちょっと土被る
                        StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.7f, pos_coversmolldef, 0.5f, 0.0f, 0));
                        go_coverunder.SetActive(true);
                        // ・ブロック
                        StartCoroutine(this.tweenObj(go_target, Vector3.one * 0.6f, pos_targetsmolldef, 0.5f, 0.0f, 1));
                        StartCoroutine(this.tweenObj(go_body_top, Vector3.one * 0.6f, go_body_top.transform.localPosition, 0.5f, 0.0f, 0));
                    }
                    else
                    {
                        // ・ブロック
                        go_seed.SetActive(true);
                        if (num_seedrarity == 0)
                            sp_seed.spriteName = "tane_nomal";
                        else
                            sp_seed.spriteName = "tane_rea";
                        go_seed.transform.localPosition = pos_seedplant;
                        StartCoroutine(this.tweenObj(go_seed, Vector3.one, pos_seedplant, 0.5f, 0.0f, 1));
                        // ・ちょっと土被る
                        StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.7f, pos_coversmolldef, 0.4f, 0.1f, 0));
                        go_coverunder.SetActive(true);
                    }
                }
            }
        }
        else if(this.name == "Field4" || this.name == "Field5" || this.name == "Field6")
        {
            // とんかち
            time_plant = gc.getTimeMin();
            // First-run plots start out harvestable, and _firstBoot makes getTargetID return 0 for
            // that first harvest. Nothing is saved here; the key is first written when tween code
            // 5 resets the plot.
            time_sprout = gc.getTimeMin();
            season_plant = SEASONNAME.SPRING;
            needwater = 0;
            num_seedrarity = 0;
            time_addwater = 0;
            state = PLANTSTATE.HARVEST;
             _firstBoot = true;
            StartCoroutine("canHarvestEffect");
        }
    }



    /// <summary>
    /// Maps the stored int back to a season: 0, 1 and 2 give spring, summer and fall, and any other
    /// value, including negatives, gives winter.
    /// </summary>
    private SEASONNAME convertSeasonName(int n)
    {
        if (n == 0) return SEASONNAME.SPRING;
        if (n == 1) return SEASONNAME.SUMMER;
        if (n == 2) return SEASONNAME.FALL;
        return SEASONNAME.WINTER;
    }



    // 一応
    void Update()
    {

        // Per-frame timer checks only; tweens drive the visuals. Times are recomputed from
        // time_addwater each frame, so no counter drifts with the frame rate.
        switch (state)
        {
            case PLANTSTATE.SPROUT:
                {
                    if (this.time_addwater > 0)
                    {
                        time_wetcount = gl.time_wet * 60 - (gc.getTime() - time_addwater);
                        if (time_wetcount <= 0)
                        {
                            // Tween code 6 turns the mask setting off once the wet patch has
                            // shrunk.
                            StartCoroutine(this.tweenObj(go_wet, Vector3.one * 0.01f, go_wet.transform.localPosition, 0.5f, 0.0f, 6));
                        }
                        // Seconds until harvest, counted from the last watering. Example:
                        // gl.time_needsprout 10 and a watering at 1000 give harvest once
                        // gc.getTime() reaches 1600.
                        int showtime = gl.time_needsprout * 60 - (gc.getTime() - time_addwater);
                        if (showtime <= 0)
                        {
                            canHarvestEffect();
                            // Clearing time_addwater stops this branch from running again, and the
                            // save lets a later load take its direct-harvest path.
                            time_addwater = 0;
                            save();
                        }
                    }
                }
                break;
            case PLANTSTATE.WATER:
                {
                    if (this.time_addwater > 0)
                    {
                        // In WATER only the wet patch runs out. Clearing and saving time_addwater,
                        // plus code 6 restoring the depths, lets addwater's depth checks pass
                        // again.
                        time_wetcount = gl.time_wet * 60 - (gc.getTime() - time_addwater);
                        if (time_wetcount <= 0)
                        {
                            StartCoroutine(this.tweenObj(go_wet, Vector3.one * 0.01f, go_wet.transform.localPosition, 0.5f, 0.0f, 6));
                            time_addwater = 0;
                            save();
                        }
                    }
                }
                break;
            case PLANTSTATE.HARVEST:
                {
                    // A leftover watering stamp is dropped in memory only; nothing is saved.
                    if (this.time_addwater > 0)
                    {
                        time_addwater = 0;
                    }
                }
                break;
        }

    }



    /// <summary>
    /// true brings body top and seed in front of the wet patch and cover (depths -2 and -1 relative
    /// to the target) and sets their z to 2. false pushes them behind the cover underlay (-7 and
    /// -6) at z 0. addwater reads these exact depths to tell whether the mask is on.
    /// </summary>
    private void changeMaskSetting(bool flag)
    {
        if (flag == true)
        {
            go_body_top.transform.localPosition = new Vector3(go_body_top.transform.localPosition.x, go_body_top.transform.localPosition.y, 2);
            go_seed.transform.localPosition = new Vector3(go_seed.transform.localPosition.x, go_seed.transform.localPosition.y, 2);
            tx_body_top.depth = depth_target - 2;
            sp_seed.depth = depth_target - 1;
        }
        else
        {
            go_body_top.transform.localPosition = new Vector3(go_body_top.transform.localPosition.x, go_body_top.transform.localPosition.y, 0);
            go_seed.transform.localPosition = new Vector3(go_seed.transform.localPosition.x, go_seed.transform.localPosition.y, 0);
             tx_body_top.depth = depth_target - 7;
            sp_seed.depth = depth_target - 6;
        }
    }



    //************************************************************************// 
    // ・吐き出された時の初期化 // 
    //************************************************************************// 
    public void init()
    {
        // 各種情報
        flag_effect = false;
        // Returns the plot to an empty NON state and hides and shrinks each part to 0.01 scale;
        // num_targetid 1 marks the target as not yet chosen. Start runs it before load, and tween
        // codes 5 and 10 run it after a harvest; it does not save by itself.
        state = PLANTSTATE.NON;
        time_plant = -1;
        time_sprout = -1;
        num_targetid = 1;
        season_plant = SEASONNAME.SPRING;
        // ターゲット (吐き出されるもの)
        go_target.SetActive(false);
        go_target.transform.localPosition = pos_targetinitdef;
        go_target.transform.localScale = Vector3.one * 0.01f;
        // pullEffect stays disabled and reset until tween code 3 re-enables it at the harvest
        // position.
        pullEffect scr = go_target.GetComponent<pullEffect>();
        scr.enabled = false;
        scr.init();
        // カバー (収穫前に表示されるもの)
        go_cover.SetActive(false);
        go_cover.transform.localScale = Vector3.one * 0.01f;
        go_cover.transform.localPosition = pos_coversmolldef;
        // 共通
        BoxCollider bx = go_target.GetComponent<BoxCollider>();
        // The target's collider stays off until tween code 3, so it cannot be clicked or pulled
        // before harvest.
        bx.enabled = false;
        // 足止め (収穫前に表示されるもの)
        go_body.SetActive(false);
        go_body_top.SetActive(false);
        go_body_top.transform.localScale = Vector3.one * 0.01f;
        // 位置調整
        uw_body_top.height = h_bodytop;
        go_body.transform.localPosition = pos_bodydef;
        // 深さ
        sp_target.depth = depth_target;
        tx_body.depth = depth_target - 7;

        // セット表現
        go_pouch.SetActive(false);
        go_water.SetActive(false);
        go_coverunder.SetActive(false);
        time_addwater = 0;
        needwater = needwater_max;
        num_seedrarity = 0;

        // 濡れ表現
        go_wet.SetActive(false);
        go_wet.transform.localScale = Vector3.one * 0.01f;

        // タネ
        go_seed.SetActive(false);
        go_seed.transform.localScale = Vector3.one * 0.01f;
        go_seed.transform.localPosition = pos_seeddef;

        // Leaves body top and seed behind the soil layers, at the depths for which addwater
        // accepts watering.
        changeMaskSetting(false);
    }



    //************************************************************************// 
    // ・クリック (steteで分岐) // 
    //************************************************************************// 
    void OnClick()
    {
        // Input.enabled is switched off during the final harvest tweens and in pullFinish, and
        // flag_effect during planting and watering animations. A gc.modenum up to 2 plants on an
        // empty plot, and 3 or above waters a planted or watered plot. Mismatches show a message
        // through gc.setMessage, and HARVEST ignores clicks here.
        if (Input.enabled == false) return;
        if (flag_effect) return;
        switch (state)
        {
            case PLANTSTATE.NON:
                {
                    if (gc.modenum > 2)
                        gc.setMessage(1);
                    else
                        this.startPlant();
                }
                break;
            case PLANTSTATE.PLANT:
            case PLANTSTATE.WATER:
                {
                    if (gc.modenum < 3)
                        gc.setMessage(0);
                    else
                        this.addwater();
                }
                break;
            case PLANTSTATE.SPROUT:
                {
                    if (gc.modenum < 3)
                        gc.setMessage(0);
                }
                break;
        }
    }



    //************************************************************************// 
    // ・植える時 (選択画面なしでいきなり) // 
    //************************************************************************// 
    private void startPlant()
    {
        // データ消費
        if (gc.modenum == 1)
        {
            // changeMonney gets a negative amount, and a false result aborts with message 3 before
            // anything changes. Mode 1 buys the normal seed at gl.price_seed; any other mode buys
            // the rare seed at gl.price_seed2.
            bool check = gl.changeMonney(-1 * gl.price_seed);
            if (check == false)
            {
                gc.setMessage(3);
                return;
            }
            num_seedrarity = 0;
        }
        else
        {
            bool check = gl.changeMonney(-1 * gl.price_seed2);
            if (check == false)
            {
                gc.setMessage(3);
                return;
            }
            num_seedrarity = 1;
        }
        StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_05));
        // 情報類
        this.flag_effect = true;
        this.time_plant = gc.getTimeMin();
        // The season at planting is kept for gl.getTargetID at harvest time.
        this.season_plant = gc.nowseason;
        this.state = PLANTSTATE.PLANT;
        save();
        // 袋
        go_pouch.SetActive(true);
        if (num_seedrarity == 0)
            sp_pouch.spriteName = "tane_fukuro_nomal_a";
        else
            sp_pouch.spriteName = "tane_fukuro_rea_a";
        go_pouch.transform.eulerAngles = Vector3.zero;
        // tweenRotateObj deactivates the pouch when its rotation ends, so the pouch is visible
        // only while it tilts.
        StartCoroutine(this.tweenRotateObj(go_pouch, new Vector3(0, 0, 40), 0.5f, 0.0f, 0));
        // タネ
        go_seed.SetActive(true);
        if (num_seedrarity == 0)
            sp_seed.spriteName = "tane_nomal";
        else
            sp_seed.spriteName = "tane_rea";
        go_seed.transform.localPosition = pos_seeddef;
        // The seed stays hidden until its 0.1 s delay passes; tweenObj then reactivates it and
        // drops it from pos_seeddef to pos_seedplant.
        go_seed.SetActive(false);
        StartCoroutine(this.tweenObj(go_seed, Vector3.one, pos_seedplant, 0.5f, 0.1f, 1));
        // ちょっと土被る
        StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.7f, pos_coversmolldef, 0.4f, 0.2f, 0));
        go_coverunder.SetActive(true);
    }



    //************************************************************************// 
    // ・追加で水やりの時 (選択画面なしでいきなり) // 
    //************************************************************************// 
    private void addwater()
    {
        // 死んでる時(再生中含む) : 無視
        if (tx_body_top.depth == depth_target - 2) return;
        // 再生中 : 無視
        if (sp_seed.depth == depth_target - 1) return;
        // データ消費
        if (gc.modenum == 3)
        {
            // The two depth checks above reject watering while changeMaskSetting(true) depths are
            // set, which lasts until the wet patch runs out and code 6 restores them. Mode 3 pays
            // gl.price_water and takes 3 from needwater; other modes pay gl.price_water2 and take
            // 6. A refused payment shows message 3 and changes nothing.
            bool check = gl.changeMonney(-1 * gl.price_water);
            if (check == false)
            {
                gc.setMessage(3);
                return;
            }
            needwater -= 3;
        }
        else
        {
            // データ消費
            bool check = gl.changeMonney(-1 * gl.price_water2);
            if (check == false)
            {
                gc.setMessage(3);
                return;
            }
            needwater -= 6;
        }
        StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_06));
        // 情報類
        this.flag_effect = true;
        // Only the first watering moves PLANT to WATER; later ones leave the state as it is.
        if (this.state == PLANTSTATE.PLANT)
        {
            this.state = PLANTSTATE.WATER;
        }
        // Restarts both the wet timer and the sprout timer.
        time_addwater = gc.getTime();
        save();
        // 水袋
        go_water.SetActive(true);
        if (gc.modenum == 3)
            sp_water.spriteName = "zyouro_nomal";
        else
            sp_water.spriteName = "zyouro_rea";
        go_water.transform.eulerAngles = new Vector3();
        // Code 1 on the watering-can tween clears flag_effect.
        StartCoroutine(this.tweenRotateObj(go_water, new Vector3(0, 0, 30), 0.5f, 0.0f, 1));
        // 濡れ表現
        StartCoroutine(this.tweenObj(go_wet, Vector3.one, go_wet.transform.localPosition, 0.5f, 0.1f, 0));
        changeMaskSetting(true);
        // タネ
        if (go_seed.transform.localScale.x > 0.5f)
        {
            // A seed scale above 0.5 means the seed is still shown, so this is the first watering.
            // The seed shrinks away and the target appears, rotating (code 2) if the need is met
            // and still (code 1) if 3 remain; for example, mode 3 from 6 leaves 3.
            if (needwater <= 0)
            {
                StartCoroutine(this.tweenObj(go_seed, Vector3.one * 0.01f, go_seed.transform.localPosition, 0.5f, 0.6f, 0));
                // ・戻す
                StartCoroutine(this.tweenObj(go_target, Vector3.one * 0.6f, pos_targetsmolldef, 0.5f, 0.5f, 2));
                StartCoroutine(this.tweenObj(go_body_top, Vector3.one * 0.6f, go_body_top.transform.localPosition, 0.5f, 0.5f, 0));
            }
            else if (needwater <= 3)
            {
                // ・タネを消す
                StartCoroutine(this.tweenObj(go_seed, Vector3.one * 0.01f, go_seed.transform.localPosition, 0.5f, 0.6f, 0));
                // ・ブロック
                StartCoroutine(this.tweenObj(go_target, Vector3.one * 0.6f, pos_targetsmolldef, 0.5f, 0.5f, 1));
                StartCoroutine(this.tweenObj(go_body_top, Vector3.one * 0.6f, go_body_top.transform.localPosition, 0.5f, 0.5f, 0));
            }
        }
        else
        {
            // The seed is already gone, so only a watering that meets the need changes the target,
            // starting its rotation.
            if (needwater <= 0)
            {
                // ・戻す
                StartCoroutine(this.tweenObj(go_target, Vector3.one * 0.6f, pos_targetsmolldef, 0.5f, 0.5f, 2));
                StartCoroutine(this.tweenObj(go_body_top, Vector3.one * 0.6f, go_body_top.transform.localPosition, 0.5f, 0.5f, 0));
            }
        }

        // Sprouting is stamped in minutes and saved; Update then runs the harvest countdown from
        // time_addwater.
        if (needwater <= 0)
        {
            state = PLANTSTATE.SPROUT;
            time_sprout = gc.getTimeMin();
            save();
        }

        gc.openGamefeat();
    }



    //************************************************************************// 
    // ・水やり終了 // 
    //************************************************************************// 
    public void effectEnd()
    {
        this.flag_effect = false;
    }



    //************************************************************************// 
    // ・収穫可能状態のエフェクト // 
    //************************************************************************// 
    private void canHarvestEffect()
    {
        // 情報類
        this.flag_effect = true;
        // Opens the cover to full size, raises the target to pos_targetbigdef with code 3, which
        // makes it pullable, and grows the body top with code 7, which builds go_body from it.
        // flag_effect stays set until code 3 clears it.
        state = PLANTSTATE.HARVEST;
        // ・フタを開ける
        StartCoroutine(this.tweenObj(go_cover, Vector3.one, pos_coverbigdef, 0.5f, 0.0f, 0));
        go_coverunder.SetActive(true);
        // ・引っ張られる
        StartCoroutine(this.tweenObj(go_target, Vector3.one, pos_targetbigdef, 0.5f, 0.0f, 3));
        StartCoroutine(this.tweenObj(go_body_top, Vector3.one, go_body_top.transform.localPosition, 0.5f, 0.0f, 7));
    }



    //************************************************************************// 
    // ・tweenObj // 
    //************************************************************************// 
    private IEnumerator tweenObj(GameObject obj, Vector3 scale_to, Vector3 pos_to, float time_tween, float time_delay, int typenum)
    {
        // Linear tween of scale and position, timed on wall-clock DateTime ticks (one tick is 100
        // ns, hence the 0.0000001 factor). With time_tween 0.5 and 0.25 s elapsed, a scale going
        // from 0.01 to 1 is at 0.505. Code 5 blocks Input for the whole tween.
        if (typenum == 5) Input.enabled = false;
        // delay
        if (time_delay > 0f)
        {
            yield return new WaitForSeconds(time_delay);
        }

        // 基本情報調整
        obj.SetActive(true);
        Vector3 scale_from = obj.transform.localScale;
        Vector3 pos_from = obj.transform.localPosition;
        // Cap: after about 3 s of frame time the loop ends early, and the object snaps to its
        // target.
        float endTimer = 3.0f;

        // tween
        long start_time = System.DateTime.Now.Ticks;
        while (true)
        {
            float time_elapsed = (float)(System.DateTime.Now.Ticks - start_time) * 0.0000001f;
            if (time_elapsed >= time_tween) break;

            Vector3 scalenow = scale_from + (scale_to - scale_from) * time_elapsed / time_tween;
            obj.transform.localScale = scalenow;

            Vector3 posnow = pos_from + (pos_to - pos_from) * time_elapsed / time_tween;
            obj.transform.localPosition = posnow;

            endTimer -= Time.deltaTime;
            if (endTimer < 0f)
            {
                break;
            }

            yield return 0;
        }
        obj.transform.localScale = scale_to;
        obj.transform.localPosition = pos_to;
        // Shrinking to exactly 0.01 is how parts are hidden, so such a tween deactivates the
        // object at the end.
        if (scale_to == Vector3.one * 0.01f)
        {
            obj.SetActive(false);
        }
        // The completion code runs after the final snap, so its follow-up starts from the end
        // pose.
        tweenFunc(typenum);
        if (typenum == 5) Input.enabled = true;
    }



    //************************************************************************// 
    // ・tweenObjPos // 
    //************************************************************************// 
    private IEnumerator tweenObjPos(GameObject obj, Vector3 pos_to, float time_tween, float time_delay, int typenum)
    {
        // delay
        if (time_delay > 0f)
        {
            yield return new WaitForSeconds(time_delay);
        }

        // 基本情報調整
        obj.SetActive(true);
        // Position-only form of tweenObj; its follow-up runs only for codes above 0.
        Vector3 pos_from = obj.transform.localPosition;
        float endTimer = 3.0f;

        // tween
        long start_time = System.DateTime.Now.Ticks;
        while (true)
        {
            float time_elapsed = (float)(System.DateTime.Now.Ticks - start_time) * 0.0000001f;
            if (time_elapsed >= time_tween) break;
            Vector3 posnow = pos_from + (pos_to - pos_from) * time_elapsed / time_tween;
            obj.transform.localPosition = posnow;

            endTimer -= Time.deltaTime;
            if (endTimer < 0f)
            {
                break;
            }

            yield return 0;
        }

        obj.transform.localPosition = pos_to;
        if (typenum > 0)
            tweenFunc(typenum);
    }



    private IEnumerator tweenRotateObj(GameObject obj, Vector3 rotate_to, float time_tween, float time_delay, int typenum)
    {
        // delay
        if (time_delay > 0f)
        {
            yield return new WaitForSeconds(time_delay);
        }

        // 基本情報調整
        obj.SetActive(true);
        // Rotation is interpolated per Euler component, and the object is always deactivated at
        // the end.
        Vector3 rotate_from = obj.transform.eulerAngles;
        float endTimer = 3.0f;

        // tween
        long start_time = System.DateTime.Now.Ticks;
        while (true)
        {
            float time_elapsed = (float)(System.DateTime.Now.Ticks - start_time) * 0.0000001f;
            if (time_elapsed >= time_tween) break;
            Vector3 rotate_now = rotate_from + (rotate_to - rotate_from) * time_elapsed / time_tween;
            obj.transform.eulerAngles = rotate_now;

            endTimer -= Time.deltaTime;
            if (endTimer < 0f)
            {
                break;
            }

            yield return 0;
        }

        obj.transform.eulerAngles = rotate_to;
        obj.SetActive(false);

        tweenFunc(typenum);
    }

    //************************************************************************// 
    // ・tweenObj終了時の処置を、Function化 // 
    //************************************************************************// 
    private void tweenFunc(int num)
    {
        // Completion codes: 1 unblocks clicks, 2 also starts the target's rotation, 3 makes the
        // target pullable and clickable, 4 shrinks target and body away, 5 pays the reward and
        // resets, 6 turns the mask off, 7 does the same and builds go_body, 10 resets. Other codes
        // do nothing.
        if (num == 1)
        {
            flag_effect = false;
        }
        if (num == 2)
        {
            rotationEffect scr = go_target.GetComponent<rotationEffect>();
            scr.enabled = true;
            scr.play();
            flag_effect = false;
        }
        if (num == 3)
        {
            flag_effect = false;

            // 設定
            pullEffect scr = go_target.GetComponent<pullEffect>();
            scr.setPos(pos_targetbigdef);
            scr.enabled = true;
            // 回転
            rotationEffect rotate = go_target.GetComponent<rotationEffect>();
            rotate.enabled = true;
            rotate.play();
            // click有効化
            BoxCollider bx = go_target.GetComponent<BoxCollider>();
            bx.enabled = true;

            flag_effect = false;
        }
        if (num == 4)
        {
            // ターゲットを消す
            StartCoroutine(this.tweenObj(go_target, Vector3.one * 0.01f, go_target.transform.localPosition, 0.25f, 0.0f, 5));
            // 足止め
            Vector3 pos_to = new Vector3(go_target.transform.localPosition.x, go_body.transform.localPosition.y - 20f, go_target.transform.localPosition.z);
            // Both parts shrink over 0.25 s; the target's code 5 pays out and resets, and the
            // body's code 10 runs init again, so the plot ends empty whichever tween finishes
            // last.
            StartCoroutine(this.tweenObj(go_body, Vector3.one * 0.01f, pos_to, 0.25f, 0.0f, 10));

        }
        if (num == 5)
        {
            // 入手
            gl.changeMonney(gl.price[num_targetid]);
            StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_04));
            // init has to come after the price lookup because it resets num_targetid to 1. The
            // save then stores the empty plot, which also keeps load's first-boot branch from
            // running again.
            this.init();
            save();
            Input.enabled = true;
             _firstBoot = false;
        }
        if (num == 6)
        {
            changeMaskSetting(false);
        }
        if (num == 7)
        {
            changeMaskSetting(false);
            // あしど創造
            go_body.SetActive(true);
            // go_body copies the body top's depth, height and uvRect so it overlaps it exactly,
            // showing image 10 of gc.img_target until pullFinish swaps in the target's own image.
            tx_body.depth = tx_body_top.depth;
            tx_body.mainTexture = null;
            tx_body.mainTexture = gc.img_target[10];
            go_body.transform.localScale = Vector3.one;
            go_body.transform.localPosition = new Vector3(0, 18, 0);
            uw_body.height = uw_body_top.height;
            tx_body.uvRect = tx_body_top.uvRect;
        }
        if (num == 10)
        {
            this.init();
        }
    }



    //************************************************************************// 
    // ・収穫 // 
    //************************************************************************// 
    public void pullFinish()
    {
        // Starts the harvest payoff: Input stays off until tween code 5, go_body gets the chosen
        // target's image, and the label, the image reveal, the stretch and a 0.1 s move of the
        // body to 8 units above the target all start together.
        Input.enabled = false;
        StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_03));
        StartCoroutine(this.popLabel());
        tx_body.mainTexture = null;
        tx_body.mainTexture = gc.img_target[this.num_targetid];
        go_coverunder.SetActive(true);
        StartCoroutine(ShowMaskImage(0.1f, 0f));
        StartCoroutine(tweenPullFinish(0.1f, 0f));
        StartCoroutine(tweenObjPos(go_body, new Vector3(go_body.transform.localPosition.x, go_target.transform.localPosition.y + 8f, go_body.transform.localPosition.z), 0.1f, 0.0f, 0));
    }

    private IEnumerator ShowMaskImage(float time_tween, float time_delay)
    {
        // delay
        if (time_delay > 0f)
        {
            yield return new WaitForSeconds(time_delay);
        }
        
        // Reveals the texture by sliding the uvRect's y to 0 while keeping y plus height at 1;
        // from y 0.6, at half time y is 0.3 and height 0.7.
        float y_from = tx_body.uvRect.y;
        float y_to = 0f;
        
        // tween
        long start_time = System.DateTime.Now.Ticks;
        while (true)
        {
            float time_elapsed = (float)(System.DateTime.Now.Ticks - start_time) * 0.0000001f;
            if (time_elapsed > time_tween)
            {
                break;
            }
            float y = y_from + (y_to - y_from) * time_elapsed / time_tween;
            tx_body.uvRect = new Rect(tx_body.uvRect.x, y, tx_body.uvRect.width, 1f - y);
            yield return 0;
        }
        tx_body.uvRect = new Rect(tx_body.uvRect.x, 0f, tx_body.uvRect.width, 1f);
    }

    private IEnumerator tweenPullFinish(float time_tween, float time_delay)
    {
        // delay
        if (time_delay > 0f)
        {
            yield return new WaitForSeconds(time_delay);
        }

        // 本体を伸ばす
        int addh = 2 * (int)(this.go_target.transform.localPosition.y - 2f);
        // The stretch depends on how high the target was pulled: at target y 42, addh is 2 * 40 =
        // 80 and the body grows to 230; target 10 instead shrinks by 100.
        int h_from = this.uw_body.height;
        int h_to = 150 + addh;
        if (this.num_targetid == 10)
        {
            h_to = this.uw_body.height - 100;
        }
        UnityEngine.Debug.Log("addh:" + addh);
        long start_time = System.DateTime.Now.Ticks;
        while (true)
        {
            float time_elapsed = (float)(System.DateTime.Now.Ticks - start_time) * 0.0000001f;
            if (time_elapsed > time_tween)
            {
                break;
            }
            this.uw_body.height = (int)(h_from + (h_to - h_from) * time_elapsed / time_tween);
            yield return 0;
        }
        this.uw_body.height = h_to;
        
        // 突き出す
        float posy_from = this.go_body.transform.localPosition.y;
        float posy_to = this.go_target.transform.localPosition.y + 16f;
        // Target and body move to depths 200 and 199 so they draw over the other layers, and the
        // harvest label at 201 stays on top of both.
        this.sp_target.depth = 200;
        this.tx_body.depth = 199;
        h_from = this.uw_body.height;
        h_to = 978;
        // The second phase counts from the planned end of the first rather than from now, so a
        // late last frame there shortens this 0.1 s phase instead of delaying it.
        start_time += (long)(time_tween * System.TimeSpan.TicksPerSecond);
        time_tween = 0.1f;
        while (true)
        {
            float time_elapsed = (float)(System.DateTime.Now.Ticks - start_time) * 0.0000001f;
            if (time_elapsed > time_tween)
            {
                break;
            }
            this.uw_body.height = (int)(h_from + (h_to - h_from) * time_elapsed / time_tween);
            float posy = posy_from + (posy_to - posy_from) * time_elapsed / time_tween;
            this.go_body.transform.localPosition = new Vector3(this.go_body.transform.localPosition.x, posy, this.go_body.transform.localPosition.z);
            yield return 0;
        }
        this.uw_body.height = h_to;
        this.go_body.transform.localPosition = new Vector3(this.go_body.transform.localPosition.x, posy_to, this.go_body.transform.localPosition.z);

        // ---------
        // Genkai関連
        Game02Controller.Instance.addTotalTarget(this.gl.id[this.num_targetid]);

        // ---------
        // ゲット済か調査
        if (this.gl.flag_get[this.num_targetid] == 0)
        {
            // For a target not obtained before, its get state is recorded and gc.openNewGetWindw
            // receives this object and the name endNewMessage; a target already obtained goes
            // straight to endNewMessage.
            gl.changeGetState(this.num_targetid);
            gc.openNewGetWindw(this.num_targetid, this.gameObject, "endNewMessage");
            // SE
            if (this.num_targetid > 1)
            {
                StartCoroutine(Game02AudioManager.instance.oneshotSEPlay(Game02AudioManager.SETYPE.SE_02));
            }
        }
        else
        {
            endNewMessage();
        }
    }



    //************************************************************************// 
    // ・収穫ラベルを表示 // 
    //************************************************************************// 
    private IEnumerator popLabel()
    {
        // Spawns a copy of the harvest label under this field, 70 units above the target, and over
        // 1 s moves it up to 140 above, fading it in over the first third and out over the last
        // before it is destroyed.
        GameObject makeobj = go_labelharvest;
        GameObject baseobj = go_target;
        float time_tween = 1f;
        GameObject label = Instantiate(makeobj) as GameObject;
        label.transform.parent = this.gameObject.transform;
        label.transform.localScale = Vector3.one;
        label.transform.localRotation = Quaternion.Euler(0, 0, 0);
        label.transform.localPosition = new Vector3(baseobj.transform.localPosition.x, baseobj.transform.localPosition.y + 70f, 0f);
        UISprite sprite = label.transform.GetComponent<UISprite>();
        sprite.alpha = 0f;
        sprite.depth = 201;
        // tween情報
        Vector3 pos_from = label.transform.localPosition;
        Vector3 pos_to = new Vector3(baseobj.transform.localPosition.x, baseobj.transform.localPosition.y + 140f, baseobj.transform.localPosition.z);
        // tween
        long start_time = System.DateTime.Now.Ticks;
        while (true)
        {
            float time_elapsed = (float)(System.DateTime.Now.Ticks - start_time) * 0.0000001f;
            if (time_elapsed >= time_tween)
            {
                break;
            }
            Vector3 posnow = pos_from + (pos_to - pos_from) * time_elapsed / time_tween;
            label.transform.localPosition = posnow;
            if (time_elapsed < time_tween / 3f)
            {
                float time_a = time_tween / 3f;
                float rate = 0f;
                if (time_elapsed > 0f)
                {
                    rate = time_elapsed / time_a;
                }
                if (time_elapsed > time_a)
                {
                    rate = 1f;
                }
                sprite.alpha = rate;
            }
            else if (time_elapsed > time_tween * 2f / 3f)
            {
                // Fade-out: at 0.833 s of 1 s, time_b is 0.167 and alpha is 0.5. In the middle
                // third alpha stays at its last fade-in value.
                float time_b = time_elapsed - time_tween * 2f / 3f;
                float time_a = time_tween / 3f;
                float rate = (time_a - time_b) / time_a;
                if (rate > 1f)
                {
                    rate = 1f;
                }
                sprite.alpha = rate;
            }
            yield return 0;
        }
        Destroy(label);
    }



    //************************************************************************// 
    // ・ゲット演出が掛かったら // 
    //************************************************************************// 
    public void endNewMessage()
    {
        // 土塊消す
        StartCoroutine(this.tweenObj(go_cover, Vector3.one * 0.01f, go_cover.transform.localPosition, 0.5f, 0.0f, 0));
        // あしど止め解除
        UIAnchor ua_body = this.go_body.transform.GetComponent<UIAnchor>();
        // The anchor is disabled so it no longer holds the body in place while it flies out.
        ua_body.enabled = false;
        // あしど飛ばす
        Vector3 pos_targetend;
        if (this.num_targetid == 15)
        {
            // Targets 15 and 10 fly straight up to 1500 minus this field's local y; other targets
            // fly to pos_harvestend minus this field's local position.
            pos_targetend = new Vector3(this.go_target.transform.localPosition.x, 1500 - this.transform.localPosition.y, this.go_target.transform.localPosition.z);
            StartCoroutine(this.tweenObj(this.go_target, this.go_target.transform.localScale, pos_targetend, 0.4f, 0.0f, 0));
        }
        else if (this.num_targetid == 10)
        {
            pos_targetend = new Vector3(this.go_target.transform.localPosition.x, 1500 - this.transform.localPosition.y, this.go_target.transform.localPosition.z);
            StartCoroutine(this.tweenObj(this.go_target, this.go_target.transform.localScale, pos_targetend, 0.4f, 0.0f, 0));
        }
        else
        {
            pos_targetend = new Vector3(this.pos_harvestend.x - this.transform.localPosition.x, this.pos_harvestend.y - this.transform.localPosition.y, this.go_target.transform.localPosition.z);
            StartCoroutine(this.tweenObj(this.go_target, this.go_target.transform.localScale, pos_targetend, 0.4f, 0.0f, 0));
        }
        // 本体を戻す
        Vector3 pos_bodyend = new Vector3(pos_targetend.x, pos_targetend.y +14f, pos_targetend.z);
        // The body follows 14 units above the target's end point, and its code 4 then starts the
        // shrink, payout and reset.
        StartCoroutine(this.tweenObj(this.go_body, this.go_body.transform.localScale, pos_bodyend, 0.4f, 0.0f, 4));
    }



    //************************************************************************// 
    // ・ターゲット決定・これ呼び出してからエフェクトを進める // 
    //************************************************************************// 
    public int getTargetID()
    {
        // Has to run before pullFinish reads num_targetid; the first-boot harvest always gets
        // target 0.
        if (_firstBoot == true)
        {
            UnityEngine.Debug.Log("normal");
            num_targetid = 0;
            return num_targetid;
        }
        // 放置時間が長すぎた場合は途中表現はなし
        if (time_sprout + gl.time_harvestlimit < gc.getTimeMin())
        {
            // Left too long after sprouting: with time_sprout 1000 and gl.time_harvestlimit 60, a
            // call at minute 1061 gives gl.id_timeouttarget. This check runs on every call, before
            // any cached choice is used.
            num_targetid = gl.id_timeouttarget;
            return num_targetid;
        }
        // 通常のデータ取る時
        if (num_targetid == 1)
        {
            // Only the init value 1 triggers a roll through gl.getTargetID; any other id is kept,
            // so repeated calls return the same target.
            bool rare = true;
            if (this.num_seedrarity == 0)
            {
                rare = false;
            }
            num_targetid = gl.getTargetID(time_sprout, season_plant, gc.nowseason, rare);
        }

        return num_targetid;
    }



    public float getResist()
    {
        // Looks up gl.resist for the target, choosing the target first if that has not happened
        // yet.
        return gl.resist[getTargetID()];
    }
}
