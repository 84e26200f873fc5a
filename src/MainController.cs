/*
 * Runs a small role-playing game: an in-game clock, an Escape menu, story events, shop and healer
 * counters and turn-based battles, all drawn each frame with GUI.Button calls scaled from a
 * 1024x768 layout. Its public fields hold the game state, shared with the sibling components data,
 * charaste and StoryScript and with the player's mains component. Start loads the save, rebuilds
 * stats with LoadCharacterStats then csteup, unlocks skills with magicon and builds the map with
 * maptrans. enemyon fills enemy slots and orders turns, after which OnGUI alternates player
 * actions with enemyb turns. eveon starts events and AdvanceStory pages through them.
 */
using UnityEngine;

public class MainController : MonoBehaviour {
    /// <summary>
    /// Reference layout size. Every Rect in OnGUI is written in these units and multiplied by sw
    /// and sh, the ratios of the real screen to this size.
    /// </summary>
    public float width = 1024;
    public float height = 768;
    public float aspect;
    /// <summary>
    /// Horizontal and vertical scale set in Start. On a 1920x1080 screen sw = 1920 / 1024 = 1.875
    /// and sh = 1080 / 768 = 1.40625, so a Rect at x 30 lands at 56.25 pixels.
    /// </summary>
    public float sw, sh;
    /// <summary>
    /// Base font sizes, multiplied by sw in Start and truncated into the styles' fontSize;
    /// buttonsize 20 at sw 1.875 becomes 37.5 and is stored as fontSize 37.
    /// </summary>
    public float buttonsize = 20;
    public float buttonsize2 = 25;
    public GUIStyle buttonStyle;
    public GUIStyle buttonStyle2;
    public GUIStyle buttonStyle3;
    public GUIStyle buttonStyle4;
    public GUIStyle buttonStyle5;
    public GUIStyle buttonStyle6;
    /// <summary>
    /// Textures drawn by index: 40 beside the stat readouts in the menu and in battle, 41 to 44 as
    /// the explanation pages of menushow 8, and whatever indices StoryScript's storychara and
    /// storychara2 give during events.
    /// </summary>
    public Texture2D[] ctexture;
    /// <summary>
    /// Map prefabs by number for maptrans, plus reserved slots: 0 holds the live map instance, 101
    /// is the overlay whose colour tints nights, and 100 holds the battle backdrop cloned from 101.
    /// </summary>
    public GameObject[] mapobj;
    public GameObject PlayerObject;
    /// <summary>
    /// Music sources 1 to 8, switched only through musicons, which stops all eight before starting
    /// one.
    /// </summary>
    public GameObject[] music = new GameObject[10];
    /// <summary>
    /// Sound sources indexed by skill number in CastSkill, by the first argument of magiceff, and
    /// 12 for the encounter sound in enemyon.
    /// </summary>
    public GameObject[] SoundEffects = new GameObject[10];
    /// <summary>
    /// Particle effects by index; skills and enemy attacks use fixed indices and move the effect to
    /// the player's position.
    /// </summary>
    public ParticleSystem[] m_particleSystem;
    /// <summary>
    /// Multiplier used only for enemy template 25 in enemyste: its base stats and exp are added
    /// tensi more times.
    /// </summary>
    public int tensi;
    public int money;
    public int mapno;
    /// <summary>
    /// Clock advanced by Update: daymin in steps of 10, daytime as the hour 0 to 23, day counting
    /// upward. maptrans and musicons2 treat hours 7 to 18 as daytime.
    /// </summary>
    public int day;
    public int daymin;
    public int daytime;

    /// <summary>
    /// 1 while a battle runs, which hides the menu. It is cleared on victory, defeat and fleeing,
    /// each time together with the player's mains.battle.
    /// </summary>
    public int battleon;
    public int battleno;
    public int turn;
    public string battletext;
    /// <summary>
    /// Event flags indexed by event number: eveon plays an event below 1000 only while its flag is
    /// 0, then sets it to 1. Other indices are read as progress (92, 102, 103 and 140 unlock skills
    /// in magicon) or written directly (117 before restarting, 190 when entering map 55).
    /// </summary>
    public int[] storyc;
    public int[] storyck;
    /// <summary>
    /// Reward for the current battle: zeroed by enemyon, raised by the exp of each enemy slot as it
    /// falls, multiplied by 10 at the final kill when sthdr6b[7] &gt; 0, and added to money when
    /// the victory text is clicked.
    /// </summary>
    public float getexp;

    /// <summary>
    /// Owned count per item id. Ranges used here: 1-10 weapons, 11-50 accessories whose stat csteup
    /// picks by decade, 51-60 accessories with special effects, 61-67 consumables and 71-130
    /// valuables listed in menushow 5. Equipping moves one item out of this count and unequipping
    /// moves it back.
    /// </summary>
    public int[] itemno;
    /// <summary>
    /// Equipped item ids: slot 1 is the weapon, slots 2-5 accessories, 0 an empty slot. Because an
    /// empty slot holds 0, swapping into it adds one to itemno[0].
    /// </summary>
    public int[] csoubi;
    /// <summary>
    /// Learned flags for skills 1-8, set to 1 by magicon and read by the magic panel and the battle
    /// skill buttons.
    /// </summary>
    public int[] cmagic;
    /// <summary>
    /// Current battle selection: a skill number 1-10 in skill mode or an item id 61-70 in item
    /// mode, reset to 0 when either mode is opened. CastSkill uses it to pick both the sound and
    /// the effect.
    /// </summary>
    public int cmagicon;

    /// <summary>
    /// Base stats from LoadCharacterStats plus current HP and MP. The menu and battle show current
    /// and max as these plus the equipment bonuses below, so CharHp 30, CharMaxHp 50 and chpup 10
    /// display as 40/60.
    /// </summary>
    public int CharMaxHp;
    public int CharHp;
    public int CharMaxMp;
    public int CharMp;
    public int catk;
    public int cdef;
    public int CharSpeed;

    /// <summary>
    /// Equipment bonuses, rebuilt from zero by csteup out of csoubi.
    /// </summary>
    public int chpup;
    public int cmpup;
    public int catkup;
    public int cdefup;
    public int cspdup;

    /// <summary>
    /// Player status: 2 drains HP and 3 may cost the turn in ApplyStatusEffects; it also indexes
    /// cjoutai for the status label. cjoutai2 is 1 only when the current action was lost to status
    /// 3.
    /// </summary>
    public int cjoutai1;
    public int cjoutai2;
    public string[] cjoutai;

    /// <summary>
    /// Spawned enemy objects by slot 1-4; the slot numbers match EnemyIds and the per-slot stat
    /// arrays below.
    /// </summary>
    public GameObject[] EnemyObjects = new GameObject[5];
    public GameObject[] EnemyPrefabs = new GameObject[20];
    /// <summary>
    /// Template id per slot, 0 for an empty or defeated slot. enemyb and the victory checks treat a
    /// slot as alive only while its id is above 0.
    /// </summary>
    public int[] EnemyIds;
    public int[] EnemyHp;
    public int[] eatk;
    public int[] espd;
    public int[] exp;

    /// <summary>
    /// Per-slot modifiers: eatkup holds the ATK cut from id 55, espdup adds to speed when
    /// battlestart1 orders turns.
    /// </summary>
    public int[] eatkup;
    public int[] espdup;
    /// <summary>
    /// Enemy status per slot and turns left. Status 1 deals the player's attack each enemy turn and
    /// status 3 gives a 50% chance the enemy loses its turn; both count ejoutait down in enemyb and
    /// end at 0.
    /// </summary>
    public int[] ejoutai1;
    public int[] ejoutait;

    /// <summary>
    /// Text of the talk box. While it is not empty, the talk, sleep, shop and healer buttons stay
    /// hidden.
    /// </summary>
    public string storytext;
    public int storypage;
    /// <summary>
    /// Object whose StoryTrigger text the talk button shows.
    /// </summary>
    public GameObject storyobj;
    /// <summary>
    /// Running event number, 0 when none. Events at 1000 and above bypass the storyc flags.
    /// </summary>
    public int storyon;
    public int musicno;
    /// <summary>
    /// 0 plays music and the attack and skill sounds, 1 silences them; Start reads the starting
    /// value from PlayerPrefs.
    /// </summary>
    public int musicon;

    /// <summary>
    /// Context read by OnGUI: the menu appears only at 0, a talk button at 1, a sleep button at 9,
    /// a sell counter at 10, a buy counter at 11 and the healer at 12.
    /// </summary>
    public int ctrigger;
    public bool menu;
    /// <summary>
    /// Menu panel: 1 status, 2 magic, 3 equipment, 4 consumables, 5 valuables, 7 saved notice, 8
    /// explanation pages.
    /// </summary>
    public int menushow;
    /// <summary>
    /// Meaning depends on the panel: the equipment slot being changed (1 weapon, 2-5 accessories),
    /// the valuables page 0-5, or the explanation page 0-3. MenuSubPage is the accessory category
    /// 1-5, and page is the shop category 0-4 or 6, each selecting ids page * 10 + 1 to page * 10 +
    /// 10.
    /// </summary>
    public int MenuSubIndex;
    public int MenuSubPage;
    public int page;

    /// <summary>
    /// Player action mode in battle: 1 attack, 2 skill, 3 item, 4 flee. It is reset to 1 whenever
    /// the message box is clicked.
    /// </summary>
    public int bactno;
    public int BattleTarget;
    public int BattleAux;
    /// <summary>
    /// Turn places: index 1 is the player and indices 2-5 are enemy slots 1-4, each value being
    /// that side's place in the round. bturn is the place now acting; batnospd holds the speeds
    /// battlestart1 compares.
    /// </summary>
    public int[] batno;
    public int[] batnospd;
    public int bturn;
    /// <summary>
    /// Battle message box text; while it is not empty the box waits for a click. btext2 holds the
    /// victory or defeat line that ends the battle on the next click.
    /// </summary>
    public string btext;
    public string btext2;
    /// <summary>
    /// Frames since the last clock tick in Update.
    /// </summary>
    public int timer;
    /// <summary>
    /// Event tied to the current battle, read when it ends: above 100 leads to event 62, and 51-69
    /// replays or runs that event.
    /// </summary>
    public int end;
    /// <summary>
    /// 0 or 1, toggled by the skip button. While 1, Update advances the running event a page a
    /// frame, and sets it back to 0 at the event's choices or its end.
    /// </summary>
    public int SkipState;

    // Use this for initialization
    void Start() {
        // The scale factors come first because every following font size and Rect depends on them.
        sw = Screen.width / width;
        sh = Screen.height / height;
        aspect = sw / sh;
        buttonsize *= sw;
        buttonsize2 *= sw;
        buttonStyle.fontSize = (int)buttonsize;
        buttonStyle2.fontSize = (int)buttonsize;
        buttonStyle3.fontSize = (int)buttonsize;
        buttonStyle4.fontSize = (int)buttonsize;
        buttonStyle5.fontSize = (int)buttonsize2;
        buttonStyle6.fontSize = (int)buttonsize2;
        // Music state is restored before musicons(1), so a saved 1 keeps the first track silent.
        musicon = PlayerPrefs.GetInt("thkkbgm", 0);
        musicons(1);
        // The save must be loaded before LoadCharacterStats, csteup and magicon, which read
        // itemno, csoubi, storyc or data.sthdr6b, and before maptrans uses the loaded mapno.
        GetComponent<data>().loaddate();
        LoadCharacterStats();
        csteup();
        magicon();
        maptrans(mapno, 0f, 0f);
    }

    // Update is called once per frame
    void Update() {
        // The clock runs on frames, not seconds: every 1001 frames adds 10 minutes, so at 60
        // frames per second one in-game hour takes about 100 seconds. Example: daymin 50 becomes
        // 60, resets to 0, and daytime goes from 13 to 14.
        timer += 1;
        if (timer > 1000) {
            timer = 0;
            daymin += 10;
            if (daymin >= 60) {
                daymin = 0;
                daytime += 1;
            }
            if (daytime >= 24) {
                daytime = 0;
                day += 1;
            }
        }
        // Escape toggles the menu at any time and clears the talk text and panel; OnGUI still
        // draws the menu only when no trigger, event or battle is active.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            storytext = "";
            MenuSubIndex = 0;
            menushow = 0;
            if (menu == false) {
                menu = true;
            }
            else {
                menu = false;
            }
        }
        // Skip calls AdvanceStory once a frame while the current page has text, which moves the
        // event forward without clicks.
        if (SkipState == 1 && storyon > 0 && GetComponent<StoryScript>().storytext[storypage] != "") { AdvanceStory(); }
        // The skip belongs to the running event: it ends at the event's choices or its end.
        if (storyon == 0 || GetComponent<StoryScript>().storytext[storypage] == "") { SkipState = 0; }
        // While sthdr6b[6] is 0, from day 3 any hour from 0 to 9 jumps to 10 and calls eveon(60).
        // Only the first call plays it, since eveon sets storyc[60]; on later mornings the clock
        // just jumps to 10 o'clock.
        if (GetComponent<data>().sthdr6b[6] == 0) {
            if (day >= 3 && daytime >= 0 && daytime <= 9) {
                eveon(60);
                daytime = 10;
            }
        }
    }
    /// <summary>
    /// Redraws the whole interface on each GUI event. Buttons act as labels where the return value
    /// is ignored, and each action runs inside the branch of the button clicked, so state changes
    /// show on the next pass.
    /// </summary>
    void OnGUI() {
        // Default-skin buttons follow the scaled buttonsize from Start.
        GUI.skin.button.fontSize = (int)buttonsize;
        GUI.Button(new Rect(30 * sw, 5 * sh, 240 * sw, 25 * sh), day + "日目 " + daytime + "時" + daymin + "分", buttonStyle2);
        // The menu is available only when no trigger, event or battle is active.
        if (ctrigger == 0 && storyon == 0 && battleon == 0) {
            // Opening the menu recomputes stats and skills first, so the panel shows current
            // values.
            if (!menu && GUI.Button(new Rect(30 * sw, 50 * sh, 120 * sw, 50 * sh), "メニュー開く（ESC）", buttonStyle)) {
                LoadCharacterStats();
                csteup();
                menu = true;
                magicon();
                menushow = 1;
            }
            if (menu) {
                GUI.Button(new Rect(270 * sw, 5 * sh, 240 * sw, 30 * sh), "所持資金money：" + money, buttonStyle2);
                if (GUI.Button(new Rect(10 * sw, 50 * sh, 140 * sw, 50 * sh), "ステータス" + "\n" + "status", buttonStyle)) {
                    menushow = 1;
                }
                if (GUI.Button(new Rect(10 * sw, 110 * sh, 140 * sw, 50 * sh), "習得魔法" + "\n" + "magic", buttonStyle)) {
                    menushow = 2;
                }
                if (GUI.Button(new Rect(10 * sw, 170 * sh, 140 * sw, 50 * sh), "装備" + "\n" + "Equipment", buttonStyle)) {
                    menushow = 3;
                    MenuSubIndex = 0;
                }
                if (GUI.Button(new Rect(10 * sw, 230 * sh, 140 * sw, 50 * sh), "道具(消耗品)" + "\n" + "Consumables", buttonStyle)) {
                    menushow = 4;
                }
                if (GUI.Button(new Rect(10 * sw, 290 * sh, 140 * sw, 50 * sh), "道具(重要品)" + "\n" + "Valuables", buttonStyle)) {
                    menushow = 5;
                    MenuSubIndex = 0;
                }
                // Both music checks run in the same pass; after a toggle the other label is drawn,
                // and musicons(1) applies the new state by restarting or silencing the first
                // track.
                if (musicon == 0) {
                    if (GUI.Button(new Rect(10 * sw, 350 * sh, 140 * sw, 50 * sh), "MUSICOFF", buttonStyle)) {
                        musicon = 1; musicons(1);
                    }
                }
                if (musicon == 1) {
                    if (GUI.Button(new Rect(10 * sw, 350 * sh, 140 * sw, 50 * sh), "MUSICON", buttonStyle)) {
                        musicon = 0; musicons(1);
                    }
                }
                // Returns to map 4 at a fixed position and closes the menu.
                if (GUI.Button(new Rect(10 * sw, 410 * sh, 140 * sw, 50 * sh), "部屋に戻る" + "\n" + "Return room", buttonStyle)) {
                    maptrans(4, 1.325f, 2.75f); menushow = 0; menu = false;
                }
                // menushow 7 draws a saved notice over the save button until another panel is
                // chosen.
                if (GUI.Button(new Rect(10 * sw, 470 * sh, 140 * sw, 50 * sh), "セーブ" + "\n" + "save", buttonStyle)) {
                    menushow = 7; GetComponent<data>().savedate();
                }
                if (GUI.Button(new Rect(10 * sw, 530 * sh, 140 * sw, 50 * sh), "閉じる" + "\n" + "close", buttonStyle)) {
                    menushow = 0; menu = false;
                }
                if (GUI.Button(new Rect(10 * sw, 590 * sh, 140 * sw, 50 * sh), "基本説明" + "\n" + "explanation", buttonStyle)) {
                    MenuSubIndex = 0; menushow = 8;
                }
                // Restart appears only when sthdr6b[6] > 0; it saves storyc[117] = 1 and loads the
                // title scene with a 1.5 second fade.
                if (GetComponent<data>().sthdr6b[6] > 0) {
                    if (GUI.Button(new Rect(10 * sw, 650 * sh, 140 * sw, 50 * sh), "一日目から再スタート", buttonStyle)) {
                        storyc[117] = 1;
                        GetComponent<data>().savedate();
                        FadeManager.Instance.LoadLevel("title", 1.5f);
                    }
                }

                if (menushow == 1 || menushow == 3 || menushow == 4) {
                    GUI.Button(new Rect(160 * sw, 50 * sh, 120 * sw, 120 * sh), ctexture[40], buttonStyle4);
                    GUI.Button(new Rect(260 * sw, 50 * sh, 300 * sw, 120 * sh), "HP:" + (CharHp + chpup) + "/" + (CharMaxHp + chpup) + "\nMP:" + (CharMp + cmpup) + "/" + (CharMaxMp + cmpup) + "\nATK:" + (catk + catkup) + "\nDEF:" + (cdef + cdefup) + "\nSPD:" + (CharSpeed + cspdup), buttonStyle4);
                }
                if (menushow == 2) {
                    // Two columns of four: skills 1-4 on the left and 5-8 on the right, rows at y
                    // = -50 + i * 105, so i = 1 sits at 55 and i = 4 at 370. Unlearned skills show
                    // as question marks.
                    for (int i = 1; i < 5; i++) {
                        if (cmagic[i] > 0) {
                            GUI.Button(new Rect(200 * sw, (-50 + i * 105) * sh, 300 * sw, 100 * sh), GetComponent<charaste>().cskill[i] + "\n" + GetComponent<charaste>().cskillsetu[i] + "\n消費MP：" + GetComponent<charaste>().cskillmp[i], buttonStyle4);
                        }
                        if (cmagic[i] == 0) {
                            GUI.Button(new Rect(200 * sw, (-50 + i * 105) * sh, 300 * sw, 100 * sh), "???", buttonStyle4);
                        }
                        if (cmagic[i + 4] > 0) {
                            GUI.Button(new Rect(550 * sw, (-50 + i * 105) * sh, 300 * sw, 100 * sh), GetComponent<charaste>().cskill[i + 4] + "\n" + GetComponent<charaste>().cskillsetu[i + 4] + "\n消費MP：" + GetComponent<charaste>().cskillmp[i + 4], buttonStyle4);
                        }
                        if (cmagic[i + 4] == 0) {
                            GUI.Button(new Rect(550 * sw, (-50 + i * 105) * sh, 300 * sw, 100 * sh), "???", buttonStyle4);
                        }
                    }
                }
                if (menushow == 3) {
                    GUI.Button(new Rect(565 * sw, 50 * sh, 350 * sw, 120 * sh), "武器:" + GetComponent<charaste>().itemname[csoubi[1]]
                        + "\n装飾1:" + GetComponent<charaste>().itemname[csoubi[2]] + "\n装飾2:" + GetComponent<charaste>().itemname[csoubi[3]] + "\n装飾3:" + GetComponent<charaste>().itemname[csoubi[4]]
                        + "\n装飾4:" + GetComponent<charaste>().itemname[csoubi[5]], buttonStyle4);
                    if (MenuSubIndex != 1) {
                        // Choosing the weapon slot also sets MenuSubPage to 1, which the accessory
                        // list below then starts from.
                        if (GUI.Button(new Rect(160 * sw, 175 * sh, 100 * sw, 50 * sh), "武器変更", buttonStyle)) { MenuSubIndex = 1; MenuSubPage = 1; }
                    }
                    if (MenuSubIndex != 2) {
                        if (GUI.Button(new Rect(265 * sw, 175 * sh, 100 * sw, 50 * sh), "装飾1変更", buttonStyle)) { MenuSubIndex = 2; }
                    }
                    if (MenuSubIndex != 3) {
                        if (GUI.Button(new Rect(370 * sw, 175 * sh, 100 * sw, 50 * sh), "装飾2変更", buttonStyle)) { MenuSubIndex = 3; }
                    }
                    if (MenuSubIndex != 4) {
                        if (GUI.Button(new Rect(475 * sw, 175 * sh, 100 * sw, 50 * sh), "装飾3変更", buttonStyle)) { MenuSubIndex = 4; }
                    }
                    if (MenuSubIndex != 5) {
                        if (GUI.Button(new Rect(580 * sw, 175 * sh, 100 * sw, 50 * sh), "装飾4変更", buttonStyle)) { MenuSubIndex = 5; }
                    }
                    // Unequip returns every slot's item to stock, empties the slot, then rebuilds
                    // stats.
                    if (GUI.Button(new Rect(800 * sw, 175 * sh, 100 * sw, 50 * sh), "装備外す", buttonStyle)) {
                        for (int i = 1; i < 6; i++) {
                            itemno[csoubi[i]] += 1;
                            csoubi[i] = 0;
                        }
                        LoadCharacterStats();
                        csteup();
                    }
                    // MenuSubIndex is 1 here, so the offset (MenuSubIndex - 1) * 10 is 0: the left
                    // column checks ids 1-5 and the right 6-10.
                    if (MenuSubIndex == 1) {
                        for (int i = 1; i < 6; i++) {
                            if (itemno[i + (MenuSubIndex - 1) * 10] > 0) {
                                GUI.Button(new Rect(200 * sw, (150 + i * 90) * sh, 250 * sw, 80 * sh), GetComponent<charaste>().itemname[i] + "\n" + GetComponent<charaste>().itemsetu[i] + GetComponent<charaste>().ip[i] + "\n所持数:" + itemno[i], buttonStyle2);
                                // Equipping returns the current weapon to stock before taking the
                                // new one out, so counts stay balanced; stats are rebuilt
                                // afterwards.
                                if (GUI.Button(new Rect(460 * sw, (150 + i * 90) * sh, 100 * sw, 80 * sh), "装備", buttonStyle)) {
                                    itemno[csoubi[1]] += 1;
                                    itemno[i] -= 1;
                                    csoubi[1] = i;
                                    LoadCharacterStats();
                                    csteup();
                                }
                            }
                            if (itemno[i + 5 + (MenuSubIndex - 1) * 10] > 0) {
                                GUI.Button(new Rect(600 * sw, (150 + i * 90) * sh, 250 * sw, 80 * sh), GetComponent<charaste>().itemname[i + 5] + "\n" + GetComponent<charaste>().itemsetu[i + 5] + GetComponent<charaste>().ip[i + 5] + "\n所持数:" + itemno[i + 5], buttonStyle2);
                                if (GUI.Button(new Rect(860 * sw, (150 + i * 90) * sh, 100 * sw, 80 * sh), "装備", buttonStyle)) {
                                    itemno[csoubi[1]] += 1;
                                    itemno[i + 5] -= 1;
                                    csoubi[1] = i + 5;
                                    LoadCharacterStats();
                                    csteup();
                                }
                            }
                        }
                    }
                    // Any accessory slot 2-5 lists the category chosen below: ids MenuSubPage * 10
                    // + 1 to +5 on the left and +6 to +10 on the right, so page 3 gives 31-35 and
                    // 36-40. The same item can go into any slot, or into several if more than one
                    // is owned.
                    if (MenuSubIndex >= 2) {
                        for (int i = 1; i < 6; i++) {
                            if (itemno[i + MenuSubPage * 10] > 0) {
                                if (MenuSubPage < 5) {
                                    GUI.Button(new Rect(160 * sw, (150 + i * 90) * sh, 290 * sw, 80 * sh), GetComponent<charaste>().itemname[i + MenuSubPage * 10] + "\n" + GetComponent<charaste>().itemsetu[i + MenuSubPage * 10] + GetComponent<charaste>().ip[i + MenuSubPage * 10] + "\n所持数:" + itemno[i + MenuSubPage * 10], buttonStyle2);
                                    if (GUI.Button(new Rect(460 * sw, (150 + i * 90) * sh, 100 * sw, 80 * sh), "装備", buttonStyle)) {
                                        itemno[csoubi[MenuSubIndex]] += 1;
                                        itemno[i + MenuSubPage * 10] -= 1;
                                        csoubi[MenuSubIndex] = i + MenuSubPage * 10;
                                        LoadCharacterStats();
                                        csteup();
                                    }
                                }
                                // Category 5 (ids 51-55 on the left) leaves out the ip value,
                                // since csteup gives those ids no stat.
                                if (MenuSubPage == 5) {
                                    GUI.Button(new Rect(160 * sw, (150 + i * 90) * sh, 290 * sw, 80 * sh), GetComponent<charaste>().itemname[i + MenuSubPage * 10] + "\n" + GetComponent<charaste>().itemsetu[i + MenuSubPage * 10] + "\n所持数:" + itemno[i + MenuSubPage * 10], buttonStyle2);
                                    if (GUI.Button(new Rect(460 * sw, (150 + i * 90) * sh, 100 * sw, 80 * sh), "装備", buttonStyle)) {
                                        itemno[csoubi[MenuSubIndex]] += 1;
                                        itemno[i + MenuSubPage * 10] -= 1;
                                        csoubi[MenuSubIndex] = i + MenuSubPage * 10;
                                        LoadCharacterStats();
                                        csteup();
                                    }
                                }
                            }
                            if (itemno[i + 5 + MenuSubPage * 10] > 0) {
                                GUI.Button(new Rect(600 * sw, (150 + i * 90) * sh, 250 * sw, 80 * sh), GetComponent<charaste>().itemname[i + 5 + MenuSubPage * 10] + "\n" + GetComponent<charaste>().itemsetu[i + 5 + MenuSubPage * 10] + GetComponent<charaste>().ip[i + 5 + MenuSubPage * 10] + "\n所持数:" + itemno[i + 5 + MenuSubPage * 10], buttonStyle2);
                                if (GUI.Button(new Rect(860 * sw, (150 + i * 90) * sh, 100 * sw, 80 * sh), "装備", buttonStyle)) {
                                    itemno[csoubi[MenuSubIndex]] += 1;
                                    itemno[i + 5 + MenuSubPage * 10] -= 1;
                                    csoubi[MenuSubIndex] = i + 5 + MenuSubPage * 10;
                                    LoadCharacterStats();
                                    csteup();
                                }
                            }
                        }
                        // Category buttons set MenuSubPage; csteup maps pages 1-4 to DEF, SPD, MP
                        // and HP bonuses.
                        if (GUI.Button(new Rect(200 * sw, 680 * sh, 100 * sw, 80 * sh), "ローブ", buttonStyle)) { MenuSubPage = 1; }
                        if (GUI.Button(new Rect(300 * sw, 680 * sh, 100 * sw, 80 * sh), "帽子", buttonStyle)) { MenuSubPage = 2; }
                        if (GUI.Button(new Rect(400 * sw, 680 * sh, 100 * sw, 80 * sh), "指輪", buttonStyle)) { MenuSubPage = 3; }
                        if (GUI.Button(new Rect(500 * sw, 680 * sh, 100 * sw, 80 * sh), "腕輪", buttonStyle)) { MenuSubPage = 4; }
                        if (GUI.Button(new Rect(600 * sw, 680 * sh, 100 * sw, 80 * sh), "その他", buttonStyle)) { MenuSubPage = 5; }
                    }
                }
                if (menushow == 4) {
                    // Consumables 61-66: odd positions add ip to HP and even ones to MP, clamped
                    // at the base max without the equipment bonus. Example: CharHp 45, CharMaxHp
                    // 50 and ip 20 give 65, clamped to 50.
                    for (int i = 1; i < 7; i++) {
                        if (itemno[i + 60] > 0) {
                            GUI.Button(new Rect(180 * sw, (100 + i * 95) * sh, 270 * sw, 90 * sh), GetComponent<charaste>().itemname[i + 60] + "\n" + GetComponent<charaste>().itemsetu[i + 60] + GetComponent<charaste>().ip[i + 60] + "\n所持数:" + itemno[i + 60], buttonStyle2);
                            if (GUI.Button(new Rect(460 * sw, (100 + i * 95) * sh, 100 * sw, 90 * sh), "使用", buttonStyle)) {
                                itemno[i + 60] -= 1;
                                if (i == 1 || i == 3 || i == 5) {
                                    CharHp += GetComponent<charaste>().ip[i + 60];
                                    if (CharHp > CharMaxHp) { CharHp = CharMaxHp; }
                                }
                                if (i == 2 || i == 4 || i == 6) {
                                    CharMp += GetComponent<charaste>().ip[i + 60];
                                    if (CharMp > CharMaxMp) { CharMp = CharMaxMp; }
                                }
                            }
                        }
                    }
                    // Item 67 only clears the player's status.
                    if (itemno[67] > 0) {
                        GUI.Button(new Rect(580 * sw, 195 * sh, 270 * sw, 90 * sh), GetComponent<charaste>().itemname[67] + "\n" + GetComponent<charaste>().itemsetu[67] + GetComponent<charaste>().ip[67] + "\n所持数:" + itemno[67], buttonStyle2);
                        if (GUI.Button(new Rect(860 * sw, 195 * sh, 100 * sw, 90 * sh), "使用", buttonStyle)) {
                            itemno[67] -= 1;
                            cjoutai1 = 0;
                        }
                    }
                }

                if (menushow == 5) {
                    // Valuables show ten per page: left ids 10 * MenuSubIndex + 71 to +75, right
                    // +76 to +80. Pages run 0-5, so ids 71-130 are reachable.
                    for (int i = 1; i < 6; i++) {
                        if (itemno[i + 70 + MenuSubIndex * 10] > 0) {
                            GUI.Button(new Rect(180 * sw, (i * 115 - 20) * sh, 350 * sw, 110 * sh), GetComponent<charaste>().itemname[i + 70 + MenuSubIndex * 10] + "\n" + GetComponent<charaste>().itemsetu[i + 70 + MenuSubIndex * 10] + "\n所持数:" + itemno[i + 70 + MenuSubIndex * 10], buttonStyle2);
                        }
                        if (itemno[i + 75 + MenuSubIndex * 10] > 0) {
                            GUI.Button(new Rect(550 * sw, (i * 115 - 20) * sh, 350 * sw, 110 * sh), GetComponent<charaste>().itemname[i + 75 + MenuSubIndex * 10] + "\n" + GetComponent<charaste>().itemsetu[i + 75 + MenuSubIndex * 10] + "\n所持数:" + itemno[i + 75 + MenuSubIndex * 10], buttonStyle2);
                        }
                    }
                    if (MenuSubIndex >= 1 && GUI.Button(new Rect(400 * sw, 680 * sh, 100 * sw, 80 * sh), "<", buttonStyle)) { MenuSubIndex--; }
                    if (MenuSubIndex < 5 && GUI.Button(new Rect(600 * sw, 680 * sh, 100 * sw, 80 * sh), ">", buttonStyle)) { MenuSubIndex++; }
                }
                if (menushow == 7) {
                    GUI.Button(new Rect(10 * sw, 470 * sh, 140 * sw, 50 * sh), "セーブされました", buttonStyle);
                }
                if (menushow == 8) {
                    // Explanation images are ctexture 41 to 44, one for each MenuSubIndex 0-3.
                    GUI.Button(new Rect(200 * sw, 100 * sh, 550 * sw, 550 * sh), ctexture[41 + MenuSubIndex], buttonStyle3);
                    if (MenuSubIndex >= 1 && GUI.Button(new Rect(350 * sw, 680 * sh, 100 * sw, 80 * sh), "<", buttonStyle)) { MenuSubIndex--; }
                    if (MenuSubIndex < 3 && GUI.Button(new Rect(450 * sw, 680 * sh, 100 * sw, 80 * sh), ">", buttonStyle)) { MenuSubIndex++; }
                }
            }
        }
        //イベント
        if (storyon > 0) {
            // A page with text shows up to two character images and the text box, and clicking the
            // box moves on. A page with empty text is where choices appear.
            if (GetComponent<StoryScript>().storytext[storypage] != "") {
                if (GetComponent<StoryScript>().storychara[storypage] > 0) {
                    GUI.Button(new Rect(50 * sw, 120 * sh, 500 * sw, 500 * sh), ctexture[GetComponent<StoryScript>().storychara[storypage]], buttonStyle3);
                }
                if (GetComponent<StoryScript>().storychara2[storypage] > 0) {
                    GUI.Button(new Rect(500 * sw, 120 * sh, 500 * sw, 500 * sh), ctexture[GetComponent<StoryScript>().storychara2[storypage]], buttonStyle3);
                }
                // hobjno[5] selects between two text box styles; both advance the same way.
                if (GetComponent<StoryScript>().hobjno[5] == 0 && GUI.Button(new Rect(100 * sw, 610 * sh, 760 * sw, 200 * sh), GetComponent<StoryScript>().storytext[storypage], buttonStyle6)) {
                    AdvanceStory();
                }
                if (GetComponent<StoryScript>().hobjno[5] > 0 && GUI.Button(new Rect(100 * sw, 610 * sh, 760 * sw, 200 * sh), GetComponent<StoryScript>().storytext[storypage], buttonStyle5)) {
                    AdvanceStory();
                }
                // The two skip buttons sit at the same place, so the one visible button toggles
                // SkipState.
                if (SkipState == 0) {
                    if (GUI.Button(new Rect(860 * sw, 610 * sh, 120 * sw, 60 * sh), "skip", buttonStyle)) { SkipState = 1; }
                }
                if (SkipState == 1) {
                    if (GUI.Button(new Rect(860 * sw, 610 * sh, 120 * sw, 60 * sh), "skip", buttonStyle)) { SkipState = 0; }
                }
            }

            // At an empty page with choice text, the two choices start event storyon + 1 or
            // storyon + 2; from event 60 they lead to 61 or 62.
            if (GetComponent<StoryScript>().storytext[storypage] == "" && GetComponent<StoryScript>().storysen[1] != "") {
                if (GUI.Button(new Rect(330 * sw, 510 * sh, 120 * sw, 100 * sh), GetComponent<StoryScript>().storysen[1], buttonStyle)) { eveon(storyon + 1); }
                if (GUI.Button(new Rect(500 * sw, 510 * sh, 120 * sw, 100 * sh), GetComponent<StoryScript>().storysen[2], buttonStyle)) { eveon(storyon + 2); }
            }
        }

        // Talking puts the trigger object's first text line into the talk box.
        if (ctrigger == 1 && storytext == "" && storyon == 0) {
            if (GUI.Button(new Rect(400 * sw, 610 * sh, 120 * sw, 80 * sh), "話す/調べる", buttonStyle)) { storypage = 1; storytext = storyobj.GetComponent<StoryTrigger>().stext[1]; }
        }

        if (storytext != "") {
            // Clicking closes the box and increments storypage; the next talk starts again at page
            // 1.
            if (GUI.Button(new Rect(100 * sw, 610 * sh, 760 * sw, 200 * sh), storytext, buttonStyle6)) { storytext = ""; storypage++; }
        }
        if (ctrigger == 9 && storytext == "" && storyon == 0) {
            // Sleeping runs event 1000, which bypasses the storyc flags, and restores HP and MP to
            // their base max.
            if (GUI.Button(new Rect(400 * sw, 610 * sh, 120 * sw, 80 * sh), "寝る", buttonStyle)) {
                storypage = 1;
                eveon(1000);
                CharHp = CharMaxHp;
                CharMp = CharMaxMp;
            }
        }
        // Sell counter: only owned items appear, each sold for a quarter of inedan with integer
        // division, so a price of 150 sells for 37.
        if (ctrigger == 10 && storytext == "") {
            GUI.Button(new Rect(270 * sw, 20 * sh, 240 * sw, 30 * sh), "所持資金：" + money, buttonStyle2);
            if (GUI.Button(new Rect(100 * sw, 50 * sh, 100 * sw, 80 * sh), "武器", buttonStyle)) { page = 0; }
            if (GUI.Button(new Rect(250 * sw, 50 * sh, 100 * sw, 80 * sh), "装飾品" + "\n" + "（ローブ）", buttonStyle)) { page = 1; }
            if (GUI.Button(new Rect(400 * sw, 50 * sh, 100 * sw, 80 * sh), "装飾品" + "\n" + "（帽子）", buttonStyle)) { page = 2; }
            if (GUI.Button(new Rect(550 * sw, 50 * sh, 100 * sw, 80 * sh), "装飾品" + "\n" + "（指輪）", buttonStyle)) { page = 3; }
            if (GUI.Button(new Rect(700 * sw, 50 * sh, 100 * sw, 80 * sh), "装飾品" + "\n" + "（腕輪）", buttonStyle)) { page = 4; }
            // No category button sets page 5; page 6 lists ids 61-70.
            if (GUI.Button(new Rect(850 * sw, 50 * sh, 100 * sw, 80 * sh), "道具", buttonStyle)) { page = 6; }
            for (int i = 1; i < 6; i++) {
                if (itemno[i + page * 10] > 0) {
                    GUI.Button(new Rect(50 * sw, (50 + i * 100) * sh, 350 * sw, 90 * sh), GetComponent<charaste>().itemname[i + page * 10] + " (所持数：" + itemno[i + page * 10] + ")"
                        + "\n" + GetComponent<charaste>().itemsetu[i + page * 10] + GetComponent<charaste>().ip[i + page * 10] + "\n価格：" + (GetComponent<charaste>().inedan[i + page * 10] / 4), buttonStyle2);
                    if (GUI.Button(new Rect(410 * sw, (50 + i * 100) * sh, 100 * sw, 80 * sh), "売却", buttonStyle)) {
                        itemno[i + page * 10] -= 1;
                        money += GetComponent<charaste>().inedan[i + page * 10] / 4;
                    }
                }
                if (itemno[i + 5 + page * 10] > 0) {
                    GUI.Button(new Rect(550 * sw, (50 + i * 100) * sh, 350 * sw, 90 * sh), GetComponent<charaste>().itemname[i + 5 + page * 10] + " (所持数：" + itemno[i + 5 + page * 10] + ")"
                        + "\n" + GetComponent<charaste>().itemsetu[i + 5 + page * 10] + GetComponent<charaste>().ip[i + 5 + page * 10] + "\n価格：" + (GetComponent<charaste>().inedan[i + 5 + page * 10] / 4), buttonStyle2);
                    if (GUI.Button(new Rect(910 * sw, (50 + i * 100) * sh, 100 * sw, 80 * sh), "売却", buttonStyle)) {
                        itemno[i + 5 + page * 10] -= 1;
                        money += GetComponent<charaste>().inedan[i + 5 + page * 10] / 4;
                    }
                }
            }
            GUI.Button(new Rect(230 * sw, 650 * sh, 560 * sw, 80 * sh), "いらないものがあったら買い取りまーす", buttonStyle4);
        }
        // Buy counter: the left column is always listed, the right only where the item has a name,
        // and a buy button appears only when money covers the full price.
        if (ctrigger == 11 && storytext == "") {
            GUI.Button(new Rect(270 * sw, 20 * sh, 240 * sw, 30 * sh), "所持資金：" + money, buttonStyle2);
            if (GUI.Button(new Rect(100 * sw, 50 * sh, 100 * sw, 80 * sh), "武器", buttonStyle)) { page = 0; }
            if (GUI.Button(new Rect(250 * sw, 50 * sh, 100 * sw, 80 * sh), "装飾品" + "\n" + "（ローブ）", buttonStyle)) { page = 1; }
            if (GUI.Button(new Rect(400 * sw, 50 * sh, 100 * sw, 80 * sh), "装飾品" + "\n" + "（帽子）", buttonStyle)) { page = 2; }
            if (GUI.Button(new Rect(550 * sw, 50 * sh, 100 * sw, 80 * sh), "装飾品" + "\n" + "（指輪）", buttonStyle)) { page = 3; }
            if (GUI.Button(new Rect(700 * sw, 50 * sh, 100 * sw, 80 * sh), "装飾品" + "\n" + "（腕輪）", buttonStyle)) { page = 4; }
            if (GUI.Button(new Rect(850 * sw, 50 * sh, 100 * sw, 80 * sh), "道具", buttonStyle)) { page = 6; }
            for (int i = 1; i < 6; i++) {
                GUI.Button(new Rect(50 * sw, (50 + i * 100) * sh, 350 * sw, 90 * sh), GetComponent<charaste>().itemname[i + page * 10] + " (所持数：" + itemno[i + page * 10] + ")"
                    + "\n" + GetComponent<charaste>().itemsetu[i + page * 10] + GetComponent<charaste>().ip[i + page * 10] + "\n価格：" + (GetComponent<charaste>().inedan[i + page * 10]), buttonStyle2);
                if (money >= GetComponent<charaste>().inedan[i + page * 10]) {
                    if (GUI.Button(new Rect(410 * sw, (50 + i * 100) * sh, 100 * sw, 80 * sh), "購入", buttonStyle)) {
                        itemno[i + page * 10] += 1;
                        money -= GetComponent<charaste>().inedan[i + page * 10];
                    }
                }
                if (GetComponent<charaste>().itemname[i + 5 + page * 10] != "") {
                    GUI.Button(new Rect(550 * sw, (50 + i * 100) * sh, 350 * sw, 90 * sh), GetComponent<charaste>().itemname[i + 5 + page * 10] + " (所持数：" + itemno[i + 5 + page * 10] + ")"
                        + "\n" + GetComponent<charaste>().itemsetu[i + 5 + page * 10] + GetComponent<charaste>().ip[i + 5 + page * 10] + "\n価格：" + (GetComponent<charaste>().inedan[i + 5 + page * 10]), buttonStyle2);
                    if (money >= GetComponent<charaste>().inedan[i + 5 + page * 10]) {
                        if (GUI.Button(new Rect(910 * sw, (50 + i * 100) * sh, 100 * sw, 80 * sh), "購入", buttonStyle)) {
                            itemno[i + 5 + page * 10] += 1;
                            money -= GetComponent<charaste>().inedan[i + 5 + page * 10];
                        }
                    }
                }
            }
            GUI.Button(new Rect(230 * sw, 650 * sh, 560 * sw, 80 * sh), "充実した学生生活を送るためにお一ついかがですか～？", buttonStyle4);
        }
        if (ctrigger == 12 && storytext == "") {
            GUI.Button(new Rect(270 * sw, 20 * sh, 240 * sw, 30 * sh), "所持資金：" + money, buttonStyle2);
            GUI.Button(new Rect(230 * sw, 650 * sh, 460 * sw, 80 * sh), "どこかケガしてるの？" + "\n" + "HP:" + (CharHp + chpup) + "/" + (CharMaxHp + chpup) + "\n" + "MP" + (CharMp + cmpup) + "/" + (CharMaxMp + cmpup), buttonStyle4);
            // Healing also clears status, runs event 1001 and sets ctrigger to 0, closing the
            // counter.
            if (GUI.Button(new Rect(700 * sw, 650 * sh, 100 * sw, 80 * sh), "治療する" + "\n" + "(HPが全快します)", buttonStyle)) {
                CharHp = CharMaxHp;
                CharMp = CharMaxMp;
                cjoutai1 = 0;
                eveon(1001);
                ctrigger = 0;
            }
        }
        //戦闘
        if (battleon == 1) {
            // The message box also drives the turns: each click finds who acts next. It is passed
            // over once btext2 holds the victory or defeat line, which the boxes below show
            // instead.
            if (btext != "") {
                if (btext2 != "全滅しました・・・" && btext2 != "勝利しました！") {
                    if (GUI.Button(new Rect(200 * sw, 410 * sh, 600 * sw, 135 * sh), btext, buttonStyle4)) {
                        btext2 = "";
                        int found = 0;
                        // First pass looks at place bturn. Index 1 means the player's turn, so the
                        // box clears and the action buttons appear; an alive enemy at index bt
                        // acts as slot bt - 1 and bturn moves one on. A defeated enemy is not
                        // found, which leads to the passes below.
                        for (int bt = 1; bt < 6; bt++) {
                            if (found == 0 && batno[bt] == bturn) {
                                if (bt == 1) {
                                    found = 1;
                                    btext = "";
                                }
                                if (EnemyIds[bt - 1] > 0) {
                                    enemyb(bt - 1);
                                    found = 1;
                                    bturn += 1;
                                }
                            }
                        }
                        // Later passes look one, two and three places further, skipping defeated
                        // enemies, and move bturn past the side found. Example: places 3 and 4
                        // defeated and bturn 3, the third pass finds place 5 and bturn becomes 6.
                        if (found == 0) {
                            for (int bt = 1; bt < 6; bt++) {
                                if (found == 0 && batno[bt] == bturn + 1) {
                                    if (bt == 1) {
                                        found = 1;
                                        bturn += 1;
                                        btext = "";
                                    }
                                    if (EnemyIds[bt - 1] > 0) {
                                        enemyb(bt - 1);
                                        found = 1;
                                        bturn += 2;
                                    }
                                }
                            }
                        }
                        if (found == 0) {
                            for (int bt = 1; bt < 6; bt++) {
                                if (found == 0 && batno[bt] == bturn + 2) {
                                    if (bt == 1) {
                                        found = 1;
                                        bturn += 2;
                                        btext = "";
                                    }
                                    if (EnemyIds[bt - 1] > 0) {
                                        enemyb(bt - 1);
                                        found = 1;
                                        bturn += 3;
                                    }
                                }
                            }
                        }
                        if (found == 0) {
                            for (int bt = 1; bt < 6; bt++) {
                                if (found == 0 && batno[bt] == bturn + 3) {
                                    if (bt == 1) {
                                        found = 1;
                                        bturn += 3;
                                        btext = "";
                                    }
                                    if (EnemyIds[bt - 1] > 0) {
                                        enemyb(bt - 1);
                                        found = 1;
                                        bturn += 4;
                                    }
                                }
                            }
                        }
                        // Nothing found means the round is over, so the search restarts at place
                        // 1; from bturn 6 in the example every earlier pass misses and this one
                        // finds the side at place 1.
                        if (found == 0) {
                            bturn = 1;
                            for (int bt = 1; bt < 6; bt++) {
                                if (found == 0 && batno[bt] == bturn) {
                                    if (bt == 1) {
                                        found = 1;
                                        btext = "";
                                    }
                                    if (EnemyIds[bt - 1] > 0) {
                                        enemyb(bt - 1);
                                        found = 1;
                                        bturn += 1;
                                    }
                                }
                            }
                        }
                        // Every click resets the player's mode to plain attack.
                        bactno = 1;
                    }
                }
            }
            // Defeat: clicking clears the battle, advances the day and returns to map 9. With end
            // above 100 the map becomes 30 and event 62 runs; with end 51-69 storyc[end - 1] is
            // cleared, so eveon will play that event again.
            if (btext2 == "全滅しました・・・") {
                if (GUI.Button(new Rect(200 * sw, 410 * sh, 600 * sw, 135 * sh), btext + "\n" + btext2, buttonStyle4)) {
                    btext = "";
                    btext2 = "";
                    for (int bt = 1; bt < 5; bt++) {
                        if (EnemyIds[bt] > 0) {
                            Destroy(EnemyObjects[bt]);
                        }
                    }
                    day += 1;
                    Destroy(mapobj[100]);
                    battleon = 0;
                    PlayerObject.GetComponent<mains>().battle = 0;
                    maptrans(9, 2.1f, 4.63f);
                    if (end > 100) {
                        maptrans(30, 0, 0);

                        eveon(62);
                        end = 117;
                    }

                    if (end > 50 && end < 70) {
                        storyc[end - 1] = 0;
                        end = 0;
                    }
                }
            }
            // Victory pays getexp, clears status and runs event 62 when end is above 100, or event
            // end when it is 51-69.
            if (btext2 == "勝利しました！") {
                if (GUI.Button(new Rect(200 * sw, 410 * sh, 600 * sw, 135 * sh), btext + "\n" + btext2 + "\n" + "資金" + getexp + "獲得しました！", buttonStyle4)) {
                    btext = "";
                    btext2 = "";
                    for (int bt = 1; bt < 5; bt++) {
                        if (EnemyIds[bt] > 0) {
                            Destroy(EnemyObjects[bt]);
                        }
                    }
                    Destroy(mapobj[100]);
                    battleon = 0;
                    PlayerObject.GetComponent<mains>().battle = 0;
                    money += (int)(getexp);
                    if (EnemyObjects[10] != null) { Destroy(EnemyObjects[10]); }
                    cjoutai1 = 0;
                    if (end > 100) {
                        eveon(62);
                    }
                    if (end > 50 && end < 70) {
                        eveon(end);
                        end = 0;
                    }
                }
            }

            GUI.Button(new Rect(300 * sw, 550 * sh, 100 * sw, 100 * sh), ctexture[40], buttonStyle2);
            if (cjoutai1 > 0) { GUI.Button(new Rect(400 * sw, 550 * sh, 200 * sw, 40 * sh), "状態:" + cjoutai[cjoutai1], buttonStyle2); }
            GUI.Button(new Rect(400 * sw, 590 * sh, 200 * sw, 60 * sh), "HP:" + (CharHp + chpup) + "/" + (CharMaxHp + chpup) + "\n" + "MP:" + (CharMp + cmpup) + "/" + (CharMaxMp + cmpup), buttonStyle2);
            // The player acts only when bturn reaches the player's place; each completed action
            // advances bturn, so the next click goes to the enemies.
            if (bturn == batno[1]) {
                if (bactno == 1) {
                    // Four target boxes map left to right to enemy slots 1-4 at x = 200 + (bt - 1)
                    // * 160.
                    for (int bt = 1; bt < 5; bt++) {
                        if (GUI.Button(new Rect((200 + (bt - 1) * 160) * sw, 175 * sh, 150 * sw, 150 * sh), "", buttonStyle3)) {
                            AttackEnemy(bt);
                            bturn += 1;
                        }
                    }
                    GUI.Button(new Rect(340 * sw, 100 * sh, 250 * sw, 60 * sh), "標的を選んでください", buttonStyle2);
                }
                if (bactno == 2) {
                    // Row one lists skills 1-5 and row two skills 6-10; learned skills the player
                    // cannot afford, checked against CharMp + cmpup, show a shortage label
                    // instead. Skill 6 acts at once without a target, while the others wait for a
                    // target below.
                    for (int bt = 1; bt < 6; bt++) {
                        if (cmagic[bt] > 0 && (CharMp + cmpup >= GetComponent<charaste>().cskillmp[bt])) {
                            if (GUI.Button(new Rect((bt * 125) * sw, 400 * sh, 120 * sw, 60 * sh), GetComponent<charaste>().cskill[bt], buttonStyle)) {
                                cmagicon = bt;
                            }
                        }
                        if (cmagic[bt + 5] > 0 && (CharMp + cmpup >= GetComponent<charaste>().cskillmp[bt + 5])) {
                            if (GUI.Button(new Rect((bt * 125) * sw, 470 * sh, 120 * sw, 60 * sh), GetComponent<charaste>().cskill[bt + 5], buttonStyle)) {
                                cmagicon = bt + 5;
                                if (bt == 1) { CastSkill(bt); bturn += 1; }
                            }
                        }
                        if (cmagic[bt] > 0 && (CharMp + cmpup < GetComponent<charaste>().cskillmp[bt])) {
                            GUI.Button(new Rect((bt * 125) * sw, 400 * sh, 120 * sw, 60 * sh), "MPが足りません", buttonStyle);
                        }
                        if (cmagic[bt + 5] > 0 && (CharMp + cmpup < GetComponent<charaste>().cskillmp[bt + 5])) {
                            GUI.Button(new Rect((bt * 125) * sw, 470 * sh, 120 * sw, 60 * sh), "MPが足りません", buttonStyle);
                        }
                    }
                    if (cmagicon > 0) {
                        GUI.Button(new Rect(750 * sw, 400 * sh, 200 * sw, 100 * sh), GetComponent<charaste>().cskill[cmagicon] + "\n" + GetComponent<charaste>().cskillsetu[cmagicon] + "\n消費MP：" + GetComponent<charaste>().cskillmp[cmagicon], buttonStyle2);
                        for (int bt = 1; bt < 5; bt++) {
                            if (GUI.Button(new Rect((200 + (bt - 1) * 160) * sw, 175 * sh, 150 * sw, 150 * sh), "", buttonStyle3)) {
                                CastSkill(bt);
                                bturn += 1;
                            }
                        }
                        GUI.Button(new Rect(340 * sw, 100 * sh, 250 * sw, 60 * sh), "標的を選んでください", buttonStyle2);
                    }
                }
                // Item mode offers consumables 61-65 and 66-70 with the same HP, MP and status
                // rules as the menu, but using one costs the player's turn.
                if (bactno == 3) {
                    for (int bt = 1; bt < 6; bt++) {
                        if (itemno[bt + 60] > 0) {
                            if (GUI.Button(new Rect((bt * 125) * sw, 400 * sh, 120 * sw, 60 * sh), GetComponent<charaste>().itemname[bt + 60], buttonStyle)) {
                                cmagicon = bt + 60;
                            }
                        }
                        if (itemno[bt + 65] > 0) {
                            if (GUI.Button(new Rect((bt * 125) * sw, 470 * sh, 120 * sw, 60 * sh), GetComponent<charaste>().itemname[bt + 65], buttonStyle)) {
                                cmagicon = bt + 65;
                            }
                        }
                    }
                    if (cmagicon > 0) {
                        GUI.Button(new Rect(750 * sw, 400 * sh, 250 * sw, 100 * sh), GetComponent<charaste>().itemname[cmagicon] + "\n" + GetComponent<charaste>().itemsetu[cmagicon] + GetComponent<charaste>().ip[cmagicon] + "\n残量" + itemno[cmagicon], buttonStyle2);
                        if (GUI.Button(new Rect(750 * sw, 550 * sh, 100 * sw, 60 * sh), "使用する", buttonStyle2)) {
                            btext = GetComponent<charaste>().itemname[cmagicon] + "を使いました";
                            bturn += 1;
                            itemno[cmagicon] -= 1;
                            if (cmagicon == 61 || cmagicon == 63 || cmagicon == 65) {
                                CharHp += GetComponent<charaste>().ip[cmagicon];
                                if (CharHp > CharMaxHp) { CharHp = CharMaxHp; }
                            }
                            if (cmagicon == 62 || cmagicon == 64 || cmagicon == 66) {
                                CharMp += GetComponent<charaste>().ip[cmagicon];
                                if (CharMp > CharMaxMp) { CharMp = CharMaxMp; }
                            }
                            if (cmagicon == 67) {
                                cjoutai1 = 0;
                            }
                        }
                    }
                }
                // Fleeing costs 5 HP and needs displayed HP of at least 6, so displayed HP stays
                // at 1 or more: CharHp 3 with chpup 3 shows 6, leaving CharHp -2 and a display of
                // 1. It pays no reward, restores map music and leaves bturn and end untouched.
                if (bactno == 4) {
                    GUI.Button(new Rect(300 * sw, 710 * sh, 250 * sw, 50 * sh), "HPを5消費して逃げます", buttonStyle2);
                    if ((CharHp + chpup) >= 6) {
                        if (GUI.Button(new Rect(600 * sw, 710 * sh, 100 * sw, 50 * sh), "決定", buttonStyle)) {
                            CharHp -= 5;
                            for (int bt = 1; bt < 5; bt++) {
                                if (EnemyIds[bt] > 0) {
                                    Destroy(EnemyObjects[bt]);
                                }
                            }
                            battleon = 0;
                            PlayerObject.GetComponent<mains>().battle = 0;

                            musicons2();

                            Destroy(mapobj[100]);
                        }
                    }
                }
                // Status labels and HP for alive enemy slots, with HP formatted with group
                // separators by N0.
                for (int bt = 1; bt < 5; bt++) {
                    if (EnemyIds[bt] > 0) {
                        if (ejoutai1[bt] > 0) {
                            GUI.Button(new Rect((200 + (bt - 1) * 165) * sw, 315 * sh, 160 * sw, 20 * sh), cjoutai[ejoutai1[bt]] + " " + ejoutait[bt] + "T", buttonStyle2);
                        }

                        GUI.Button(new Rect((200 + (bt - 1) * 165) * sw, 335 * sh, 160 * sw, 60 * sh), GetComponent<charaste>().ename[EnemyIds[bt]] + "\nHP:" + EnemyHp[bt].ToString("N0"), buttonStyle2);
                    }
                }
                // Choosing a mode clears btext so the message box does not cover the selection.
                if (GUI.Button(new Rect(300 * sw, 650 * sh, 100 * sw, 60 * sh), "通常攻撃", buttonStyle)) { bactno = 1;btext = ""; }
                if (GUI.Button(new Rect(400 * sw, 650 * sh, 100 * sw, 60 * sh), "魔法スキル", buttonStyle)) { bactno = 2; cmagicon = 0; btext = ""; }
                if (GUI.Button(new Rect(500 * sw, 650 * sh, 100 * sw, 60 * sh), "アイテム", buttonStyle)) { bactno = 3; cmagicon = 0; btext = ""; }
                if (GUI.Button(new Rect(600 * sw, 650 * sh, 100 * sw, 60 * sh), "逃げる", buttonStyle)) { bactno = 4; btext = ""; }
            }
        }
    }
    /// <summary>
    /// Moves the running event one page on and asks StoryScript to fill it. The event ends,
    /// clearing the player's mains.storyon, only when the new page has neither text nor a first
    /// choice.
    /// </summary>
    public void AdvanceStory() {
        storypage++;
        GetComponent<StoryScript>().storyeve(storyon, storypage);
        if (GetComponent<StoryScript>().storytext[storypage] == "" && GetComponent<StoryScript>().storysen[1] == "") {
            storyon = 0;
            PlayerObject.GetComponent<mains>().storyon = 0;
        }
    }
    /// <summary>
    /// Plain attack on slot m. ApplyStatusEffects runs first and may drain HP or set cjoutai2,
    /// which cancels the attack but keeps its message. Damage is catk + catkup with no enemy
    /// defence, so 12 + 5 deals 17.
    /// </summary>
    public void AttackEnemy(int m) {
        btext = "";
        ApplyStatusEffects();
        if (cjoutai2 == 0) {
            if (musicon == 0) { SoundEffects[0].GetComponent<AudioSource>().Play(); }
            m_particleSystem[0].Play();
            m_particleSystem[0].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y + 1.5f, 0);
            EnemyHp[m] -= (catk + catkup);
            btext = btext + GetComponent<charaste>().ename[EnemyIds[m]] + "に攻撃！" + (catk + catkup) + "のダメージ！！";
            // A slot already emptied pays nothing again, whatever HP it was left with.
            if (EnemyIds[m] > 0 && EnemyHp[m] <= 0) {
                getexp += exp[m];
                Destroy(EnemyObjects[m]);
                EnemyIds[m] = 0;
            }

            // Victory when all four slots are empty; the x10 bonus is applied once here, before
            // getexp is paid out.
            if (EnemyIds[1] == 0 && EnemyIds[2] == 0 && EnemyIds[3] == 0 && EnemyIds[4] == 0) {
                if (GetComponent<data>().sthdr6b[7] > 0) { getexp *= 10; }

                btext2 = "勝利しました！"; musicons2();
            }
        }

    }
    /// <summary>
    /// Casts skill cmagicon at slot m. btext starts as one space, which counts as non-empty for the
    /// message box even if no effect text follows.
    /// </summary>
    public void CastSkill(int m) {
        btext = " ";
        ApplyStatusEffects();
        if (cjoutai2 == 0) {
            if (musicon == 0) { SoundEffects[cmagicon].GetComponent<AudioSource>().Play(); }
            // Skill 1 gives each alive enemy a 60% chance of status 3 for 5 turns and deals no
            // damage.
            if (cmagicon == 1) {
                m_particleSystem[25].Play();
                m_particleSystem[25].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y + 1.5f, 0);
                for (int a = 1; a < 5; a++) {
                    if (EnemyIds[a] > 0) {
                        if (Random.Range(0, 100) < 60) {
                            ejoutai1[a] = 3;
                            ejoutait[a] = 5;
                        }
                    }
                }
                CharMp -= GetComponent<charaste>().cskillmp[cmagicon];
                btext = btext + GetComponent<charaste>().ename[EnemyIds[m]] + "に攻撃！" + GetComponent<charaste>().cskill[cmagicon] + "!";
            }
            // Skill 2 deals double damage to the target.
            if (cmagicon == 2) {
                m_particleSystem[15].Play();
                m_particleSystem[15].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y + 1.5f, 0);
                CharMp -= GetComponent<charaste>().cskillmp[cmagicon];
                EnemyHp[m] -= (catk + catkup) * 2;
                btext = btext + GetComponent<charaste>().ename[EnemyIds[m]] + "に攻撃！" + GetComponent<charaste>().cskill[cmagicon] + "!" + ((catk + catkup) * 2) + "のダメージ！！";
            }
            // Skill 3 gives a 60% chance of status 1 on the target for 4 turns, which deals the
            // player's attack on each of its turns.
            if (cmagicon == 3) {
                m_particleSystem[11].Play();
                m_particleSystem[11].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y + 1.5f, 0);
                if (Random.Range(0, 100) < 60) {
                    ejoutai1[m] = 1;
                    ejoutait[m] = 4;
                }
                CharMp -= GetComponent<charaste>().cskillmp[cmagicon];
                btext = btext + GetComponent<charaste>().ename[EnemyIds[m]] + "に攻撃！" + GetComponent<charaste>().cskill[cmagicon] + "!";
            }
            // Skill 4 deals 70% to every alive enemy, truncated: attack 17 gives 11.9, dealt as
            // 11.
            if (cmagicon == 4) {
                m_particleSystem[2].Play();
                m_particleSystem[2].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y + 1.5f, 0);
                btext = btext + GetComponent<charaste>().cskill[cmagicon] + "!";
                CharMp -= GetComponent<charaste>().cskillmp[cmagicon];
                for (int a = 1; a < 5; a++) {
                    if (EnemyIds[a] > 0) {
                        EnemyHp[a] -= (int)((catk + catkup) * 0.7f);
                        btext = btext + GetComponent<charaste>().ename[EnemyIds[a]] + "に" + (int)((catk + catkup) * 0.7f)
                            + "のダメージ！";
                    }
                }
            }
            // Skill 5 deals 120% to every alive enemy: attack 17 gives 20.4, dealt as 20.
            if (cmagicon == 5) {
                m_particleSystem[20].Play();
                m_particleSystem[20].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y + 1.5f, 0);
                btext = btext + GetComponent<charaste>().cskill[cmagicon] + "!";
                CharMp -= GetComponent<charaste>().cskillmp[cmagicon];
                for (int a = 1; a < 5; a++) {
                    if (EnemyIds[a] > 0) {
                        EnemyHp[a] -= (int)((catk + catkup) * 1.2f);
                        btext = btext + GetComponent<charaste>().ename[EnemyIds[a]] + "に" + (int)((catk + catkup) * 1.2f)
                            + "のダメージ！";
                    }
                }
            }
            // Skill 6 heals HP by the player's attack and clears status; it is cast without a
            // target.
            if (cmagicon == 6) {
                btext = btext + GetComponent<charaste>().cskill[cmagicon] + "!回復しました";
                CharMp -= GetComponent<charaste>().cskillmp[cmagicon];
                CharHp += catk + catkup;
                cjoutai1 = 0;
            }
            // Skill 7 deals triple damage to the target.
            if (cmagicon == 7) {
                m_particleSystem[27].Play();
                m_particleSystem[27].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y + 1.5f, 0);
                CharMp -= GetComponent<charaste>().cskillmp[cmagicon];
                EnemyHp[m] -= (catk + catkup) * 3;
                btext = btext + GetComponent<charaste>().ename[EnemyIds[m]] + "に攻撃！" + GetComponent<charaste>().cskill[cmagicon] + "!" + ((catk + catkup) * 3) + "のダメージ！！";
            }
            // Skill 8 deals double damage to every alive enemy.
            if (cmagicon == 8) {
                m_particleSystem[9].Play();
                m_particleSystem[9].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y + 1.5f, 0);
                btext = btext + GetComponent<charaste>().cskill[cmagicon] + "!";
                CharMp -= GetComponent<charaste>().cskillmp[cmagicon];
                for (int a = 1; a < 5; a++) {
                    if (EnemyIds[a] > 0) {
                        EnemyHp[a] -= (int)((catk + catkup) * 2f);
                        btext = btext + GetComponent<charaste>().ename[EnemyIds[a]] + "に" + (int)((catk + catkup) * 2f) + "のダメージ！";
                    }
                }
            }
            // Defeat pass over all slots after any skill, since area skills can fell several at
            // once; each slot pays its exp once because its id is zeroed.
            for (int a = 1; a < 5; a++) {
                if (EnemyIds[a] > 0) {
                    if (EnemyHp[a] <= 0) {
                        getexp += exp[a];
                        EnemyIds[a] = 0;
                        Destroy(EnemyObjects[a]);
                    }
                }
            }
        }

        // Checked even when the turn was lost; the x10 bonus applies once at the final kill.
        if (EnemyIds[1] == 0 && EnemyIds[2] == 0 && EnemyIds[3] == 0 && EnemyIds[4] == 0) {
            if (GetComponent<data>().sthdr6b[7] > 0) { getexp *= 10; }
            btext2 = "勝利しました！"; musicons2();
        }
    }
    /// <summary>
    /// Runs at the start of each player action. Status 2 costs 2 plus 10% of max HP with equipment,
    /// truncated: 50 + 10 = 60 gives 2 + 6 = 8. Status 3 has a 30% chance to lose the turn,
    /// reported through cjoutai2.
    /// </summary>
    public void ApplyStatusEffects() {
        cjoutai2 = 0;
        if (cjoutai1 == 2) {
            CharHp -= 2 + (int)((CharMaxHp + chpup) * 0.1f);
            btext = "毒が身体に回っている…";
        }
        if (cjoutai1 == 3) {
            if (Random.Range(0, 100) < 30) {
                btext = "足を取られて動けない！"; cjoutai2 = 1;
            }
        }
    }

    /// <summary>
    /// Shared attack effect: plays sound m while music is on and fires particle k 1.5 units below
    /// the player.
    /// </summary>
    public void magiceff(int m, int k) {
        if (musicon == 0) { SoundEffects[m].GetComponent<AudioSource>().Play(); }
        m_particleSystem[k].Play();
        m_particleSystem[k].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y - 1.5f, 0);
    }

    /// <summary>
    /// One enemy turn for slot m. Statuses tick first; if the enemy still acts, its id picks the
    /// attack. Ids below 20 share a plain hit, higher ids fall into groups with extra damage or
    /// status effects. Damage is eatk + eatkup minus the player's total DEF, and the defence-based
    /// groups deal at least 1.
    /// </summary>
    public void enemyb(int m) {
        int stuck = 0;
        // Status 1 hurts the enemy by the player's attack each turn and counts down.
        if (ejoutai1[m] == 1) {
            EnemyHp[m] -= (catk + catkup); ejoutait[m]--;
            if (ejoutait[m] <= 0) { ejoutai1[m] = 0; }
            // A tick that brings the enemy to 0 HP defeats it as an attack would, before it acts.
            if (EnemyHp[m] <= 0) {
                btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は倒れた！";
                getexp += exp[m];
                Destroy(EnemyObjects[m]);
                EnemyIds[m] = 0;
                if (EnemyIds[1] == 0 && EnemyIds[2] == 0 && EnemyIds[3] == 0 && EnemyIds[4] == 0) {
                    if (GetComponent<data>().sthdr6b[7] > 0) { getexp *= 10; }
                    btext2 = "勝利しました！"; musicons2();
                }
                return;
            }
        }
        // The countdown comes before the roll, so the last turn of status 3 can still hold the
        // enemy.
        if (ejoutai1[m] == 3) {
            ejoutait[m]--;
            if (ejoutait[m] <= 0) { ejoutai1[m] = 0; }
            if (Random.Range(0, 100) < 50) { stuck = 1; }
        }

        if (stuck == 1) {
            btext = GetComponent<charaste>().ename[EnemyIds[m]] + "は動けない！";
        }
        if (stuck == 0) {
            // Plain hit: eatk 15, eatkup -1 and total DEF 10 deal 4; a result of 0 or less deals 1
            // instead.
            if (EnemyIds[m] < 20) {
                magiceff(0, 5);
                if (eatk[m] + eatkup[m] - (cdef + cdefup) > 0) {
                    CharHp -= eatk[m] + eatkup[m] - (cdef + cdefup);
                    btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "の攻撃！" + (eatk[m] + eatkup[m] - (cdef + cdefup)) + "のダメージ！！";
                }
                if (eatk[m] + eatkup[m] - (cdef + cdefup) <= 0) {
                    CharHp -= 1;
                    btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "の攻撃！" + "1" + "のダメージ！！";
                }

                // Defeat is judged on displayed HP, CharHp + chpup, so the equipment HP bonus
                // keeps the player standing.
                if (CharHp + chpup <= 0) {
                    btext2 = "全滅しました・・・";
                }
            }
            // Poison group: the hit as above, then a roll of 0-99 poisons below 30. Each accessory
            // slot holding id 51 multiplies the roll by 1.2 four times, truncating each step: 14
            // becomes 16, 19, 22, 26 and still poisons, 15 becomes 18, 21, 25, 30 and does not, so
            // one such item cuts the chance from 30% to 15%.
            if (EnemyIds[m] == 21 || EnemyIds[m] == 27 || EnemyIds[m] == 33 || EnemyIds[m] == 38) {
                magiceff(3, 11);
                if (eatk[m] + eatkup[m] - (cdef + cdefup) > 0) {
                    CharHp -= eatk[m] + eatkup[m] - (cdef + cdefup);
                    if (EnemyIds[m] == 21 || EnemyIds[m] == 27) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は毒液をまき散らした！" + (eatk[m] + eatkup[m] - (cdef + cdefup)) + "のダメージ！！";
                    }
                    if (EnemyIds[m] == 33 || EnemyIds[m] == 38) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はポイズナーの魔法を使った!" + (eatk[m] + eatkup[m] - (cdef + cdefup)) + "のダメージ！！";
                    }
                    int b = 0;
                    b = Random.Range(0, 100);
                    for (int a = 2; a < 6; a++) {
                        if (csoubi[a] == 51) {
                            for (int c = 1; c < 5; c++) {
                                b = (int)(b * 1.2f);
                            }
                        }
                    }
                    if (b < 30) {
                        cjoutai1 = 2;
                    }
                }
                if (eatk[m] + eatkup[m] - (cdef + cdefup) <= 0) {
                    CharHp -= 1;
                    if (EnemyIds[m] == 21 || EnemyIds[m] == 27) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は毒液をまき散らした！" + "1" + "のダメージ！！";
                    }
                    if (EnemyIds[m] == 33 || EnemyIds[m] == 38) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はポイズナーの魔法を使った!" + "1" + "のダメージ！！";
                    }
                    int b = 0;
                    b = Random.Range(0, 100);
                    for (int a = 2; a < 6; a++) {
                        if (csoubi[a] == 51) {
                            for (int c = 1; c < 5; c++) {
                                b = (int)(b * 1.2f);
                            }
                        }
                    }
                    if (b < 30) {
                        cjoutai1 = 2;
                    }
                }

                if (CharHp + chpup <= 0) {
                    btext2 = "全滅しました・・・";
                }
            }
            // Thrashing group adds 1-4 random damage on top of a defence-reduced hit.
            if (EnemyIds[m] == 22 || EnemyIds[m] == 26) {
                magiceff(10, 0);
                if (eatk[m] + eatkup[m] - (cdef + cdefup) > 0) {
                    int b = 0;
                    b = Random.Range(1, 5);
                    CharHp -= eatk[m] + eatkup[m] + b - (cdef + cdefup);
                    btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は激しく暴れている！" + (eatk[m] + eatkup[m] + b - (cdef + cdefup)) + "のダメージ！！";
                }
                if (eatk[m] + eatkup[m] - (cdef + cdefup) <= 0) {
                    CharHp -= 1;
                    btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は激しく暴れている！！" + "1" + "のダメージ！！";
                }

                if (CharHp + chpup <= 0) {
                    btext2 = "全滅しました・・・";
                }
            }
            // Slip group: the same hit, then status 3 when the roll is below 50. With one id 51, a
            // roll of 24 becomes 28, 33, 39, 46 and lands while 25 becomes 30, 36, 43, 51 and
            // misses, so the chance drops to 25%.
            if (EnemyIds[m] == 23 || EnemyIds[m] == 31 || EnemyIds[m] == 36) {
                magiceff(1, 25);
                if (eatk[m] + eatkup[m] - (cdef + cdefup) > 0) {
                    CharHp -= eatk[m] + eatkup[m] - (cdef + cdefup);
                    if (EnemyIds[m] == 23) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はヘドロをまき散らした！" + (eatk[m] + eatkup[m] - (cdef + cdefup)) + "のダメージ！！";
                    }
                    if (EnemyIds[m] == 31 || EnemyIds[m] == 36) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はスリップクレイドルの魔法を使った！" + (eatk[m] + eatkup[m] - (cdef + cdefup)) + "のダメージ！！";
                    }
                    int b = 0;
                    b = Random.Range(0, 100);
                    for (int a = 2; a < 6; a++) {
                        if (csoubi[a] == 51) {
                            for (int c = 1; c < 5; c++) {
                                b = (int)(b * 1.2f);
                            }
                        }
                    }
                    if (b < 50) {
                        cjoutai1 = 3;
                    }
                }
                if (eatk[m] + eatkup[m] - (cdef + cdefup) <= 0) {
                    CharHp -= 1;
                    if (EnemyIds[m] == 23) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はヘドロをまき散らした！" + "1" + "のダメージ！！";
                    }
                    if (EnemyIds[m] == 31 || EnemyIds[m] == 36) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はスリップクレイドルの魔法を使った！" + "1" + "のダメージ！！";
                    }
                    int b = 0;
                    b = Random.Range(0, 100);
                    for (int a = 2; a < 6; a++) {
                        if (csoubi[a] == 51) {
                            for (int c = 1; c < 5; c++) {
                                b = (int)(b * 1.2f);
                            }
                        }
                    }
                    if (b < 50) {
                        cjoutai1 = 3;
                    }
                }

                if (CharHp + chpup <= 0) {
                    btext2 = "全滅しました・・・";
                }
            }
            // Heavy group adds 3-11 random damage; when defence would block the hit, 1 plus 3-9 is
            // dealt instead. The sound and particle follow the id.
            if (EnemyIds[m] == 24 || EnemyIds[m] == 32 || EnemyIds[m] == 29 || EnemyIds[m] == 39) {
                if (eatk[m] + eatkup[m] - (cdef + cdefup) > 0) {
                    int b = 0;
                    b = Random.Range(3, 12);
                    CharHp -= eatk[m] + eatkup[m] + b - (cdef + cdefup);
                    if (EnemyIds[m] == 24 || EnemyIds[m] == 39) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は炎を吐き出した！" + (eatk[m] + eatkup[m] + b - (cdef + cdefup)) + "のダメージ！！";
                        magiceff(7, 27);
                    }
                    if (EnemyIds[m] == 29) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は押しつぶしてきた！" + (eatk[m] + eatkup[m] + b - (cdef + cdefup)) + "のダメージ！！";
                        magiceff(10, 0);
                    }
                    if (EnemyIds[m] == 32) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はシャインアローの魔法を使った！" + (eatk[m] + eatkup[m] + b - (cdef + cdefup)) + "のダメージ！！";
                        magiceff(2, 15);
                    }
                }
                if (eatk[m] + eatkup[m] - (cdef + cdefup) <= 0) {
                    int b = 0;
                    b = Random.Range(3, 10);
                    CharHp -= 1 + b;
                    if (EnemyIds[m] == 24 || EnemyIds[m] == 39) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は炎を吐き出した！" + (1 + b) + "のダメージ！！";
                        magiceff(7, 27);
                    }
                    if (EnemyIds[m] == 29) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は押しつぶしてきた！" + (1 + b) + "のダメージ！！";
                        magiceff(10, 0);
                    }
                    if (EnemyIds[m] == 32) {
                        btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はシャインアローの魔法を使った！" + (1 + b) + "のダメージ！！";
                        magiceff(2, 15);
                    }
                }
                if (CharHp + chpup <= 0) {
                    btext2 = "全滅しました・・・";
                }
            }
            // Ids 25, 28, 34 and 37 ignore defence and deal eatk + eatkup in full.
            if (EnemyIds[m] == 25) {
                magiceff(6, 10);
                CharHp -= eatk[m] + eatkup[m];
                btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "は裁きを下した！" + (eatk[m] + eatkup[m]) + "のダメージ！！";

                if (CharHp + chpup <= 0) {
                    btext2 = "全滅しました・・・";
                }
            }
            if (EnemyIds[m] == 28) {
                magiceff(8, 9);
                CharHp -= eatk[m] + eatkup[m];
                btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はスライムボムの魔法を使った！" + (eatk[m] + eatkup[m]) + "のダメージ！！";
                if (CharHp + chpup <= 0) {
                    btext2 = "全滅しました・・・";
                }
            }
            if (EnemyIds[m] == 34 || EnemyIds[m] == 37) {
                magiceff(4, 20);
                CharHp -= eatk[m] + eatkup[m];
                btext = GetComponent<charaste>().ename[EnemyIds[m]] + m + "はシルフストームの魔法を使った！" + (eatk[m] + eatkup[m]) + "のダメージ！！";
                if (CharHp + chpup <= 0) {
                    btext2 = "全滅しました・・・";
                }
            }
        }
    }
    /// <summary>
    /// Builds the turn order before the first turn. batno starts as 1-5, then the player swaps
    /// places with each faster side in slot order. Example: player speed 10, slot 1 speed 12, slot
    /// 2 speed 15: the first swap puts the player at place 2 and slot 1 at 1, the second puts the
    /// player at 3 and slot 2 at 2.
    /// </summary>
    public void battlestart1() {
        batnospd[1] = CharSpeed + cspdup;
        for (int i = 1; i < 5; i++) {
            batnospd[i + 1] = espd[i] + espdup[i];
        }
        for (int i = 1; i < 6; i++) {
            batno[i] = i;
        }

        for (int i = 2; i < 6; i++) {
            if (batnospd[1] < batnospd[i]) {
                int a = 0;
                a = batno[1];
                batno[1] = batno[i];
                batno[i] = a;
            }
        }

        // Each accessory slot holding id 55 sets every present enemy's eatkup to minus 10% of its
        // ATK; the value is assigned, so two copies cut no more than one. eatk 25 gives -2.
        for (int z = 2; z < 6; z++) {
            if (csoubi[z] == 55) {
                for (int i = 1; i < 5; i++) {
                    if (EnemyIds[i] > 0) {
                        eatkup[i] = -(int)(eatk[i] * 0.1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets base stats from charaste without touching current HP and MP. sthdr6b[8] multiplies
    /// all of them by 10; items 81 and 85 then set max MP or max HP to twice the unmultiplied base,
    /// so cmp 30 becomes 300 and then 60 when item 81 is owned.
    /// </summary>
    public void LoadCharacterStats() {
        CharMaxHp = GetComponent<charaste>().chp;
        CharMaxMp = GetComponent<charaste>().cmp;
        catk = GetComponent<charaste>().catk;
        cdef = GetComponent<charaste>().cdef;
        CharSpeed = GetComponent<charaste>().cspd;
        if (GetComponent<data>().sthdr6b[8] > 0) {
            CharMaxHp = GetComponent<charaste>().chp * 10;
            CharMaxMp = GetComponent<charaste>().cmp * 10;
            catk = GetComponent<charaste>().catk * 10;
            cdef = GetComponent<charaste>().cdef * 10;
            CharSpeed = GetComponent<charaste>().cspd * 10;
        }

        if (itemno[81] > 0) { CharMaxMp = GetComponent<charaste>().cmp * 2; }
        if (itemno[85] > 0) { CharMaxHp = GetComponent<charaste>().chp * 2; }
    }
    /// <summary>
    /// Recomputes equipment bonuses: the weapon's ip goes to ATK and each accessory's ip to DEF,
    /// SPD, MP or HP by id range 11-20, 21-30, 31-40 or 41-50; ids 51-60 add nothing here. It needs
    /// calling after every change to csoubi.
    /// </summary>
    public void csteup() {
        chpup = 0;
        cmpup = 0;
        catkup = 0;
        cdefup = 0;
        cspdup = 0;
        if (csoubi[1] > 0) {
            catkup += GetComponent<charaste>().ip[csoubi[1]];
        }
        for (int i = 2; i < 6; i++) {
            if (csoubi[i] >= 11 && csoubi[i] <= 20) {
                cdefup += GetComponent<charaste>().ip[csoubi[i]];
            }
            if (csoubi[i] >= 21 && csoubi[i] <= 30) {
                cspdup += GetComponent<charaste>().ip[csoubi[i]];
            }
            if (csoubi[i] >= 31 && csoubi[i] <= 40) {
                cmpup += GetComponent<charaste>().ip[csoubi[i]];
            }
            if (csoubi[i] >= 41 && csoubi[i] <= 50) {
                chpup += GetComponent<charaste>().ip[csoubi[i]];
            }
        }
    }
    /// <summary>
    /// Fills enemy slot j from template k. Templates below 20 get a random 10-90% boost. For
    /// example, ehp 40 with a boost of 5 gives 60.
    /// </summary>
    public void enemyste(int j, int k) {
        int boost = 0;
        boost = Random.Range(1, 10);
        if (k >= 20) {
            boost = 0;
        }
        EnemyHp[j] = GetComponent<charaste>().ehp[k] + (int)(GetComponent<charaste>().ehp[k] * boost * 0.1f);
        eatk[j] = GetComponent<charaste>().eatk[k] + (int)(GetComponent<charaste>().eatk[k] * boost * 0.1f);
        espd[j] = GetComponent<charaste>().espd[k] + (int)(GetComponent<charaste>().espd[k] * boost * 0.1f);
        exp[j] = GetComponent<charaste>().exp[k];
        // Only the status kind is reset; ejoutait keeps its old count until a new status sets it.
        ejoutai1[j] = 0;
        // The ATK cut of id 55 is set again by battlestart1 only while it is worn.
        eatkup[j] = 0;
        // Template 25 adds its base tensi more times after the boost, which is 0 for ids 20 and
        // up: ehp 500 with tensi 2 gives 1500.
        if (k == 25) {
            EnemyHp[j] += GetComponent<charaste>().ehp[k] * tensi;
            eatk[j] += GetComponent<charaste>().eatk[k] * tensi;
            espd[j] += GetComponent<charaste>().espd[k] * tensi;
            exp[j] += GetComponent<charaste>().exp[k] * tensi;
        }
    }

    /// <summary>
    /// Replaces the live map with prefab i and places the player at (a, b - 1). The overlay is made
    /// opaque first and cleared only for hours 7-18, which tints nights.
    /// </summary>
    public void maptrans(int i, float a, float b) {
        // Entering map 55 clears storyc[190], so eveon will play event 190 again.
        if (i == 55) { storyc[190] = 0; }
        mapobj[101].GetComponent<Renderer>().material.color = new Color(0, 0, 0, 1);
        if (mapobj[0] != null) { Destroy(mapobj[0]); }
        PlayerObject.gameObject.transform.position = new Vector3(a, b - 1, 0);
        mapno = i;

        // Music calls are ordered so the last one wins, as each musicons stops all tracks: below
        // 50 plays 1, or 3 at night; 50 and up plays 2 even at night; 14, 31 and 70 and up play 7.
        if (mapno < 50) {
            mapobj[0] = Instantiate(mapobj[mapno]);
            musicons(1);
        }
        if (daytime < 7 || daytime > 18) {
            musicons(3);
        }
        if (mapno >= 50) {
            mapobj[0] = Instantiate(mapobj[mapno]); musicons(2);
        }
        if (mapno == 14 || mapno == 31) { musicons(7); }
        if (mapno >= 70) { musicons(7); }
        if (daytime >= 7 && daytime <= 18) {
            mapobj[101].GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
        }
        // Entering map 1 for the first time starts event 1.
        if (mapno == 1 && storyc[1] == 0) {
            eveon(1);
        }
        // StoryScript's setuobj[0] is removed on every map change.
        if (GetComponent<StoryScript>().setuobj[0] != null) { Destroy(GetComponent<StoryScript>().setuobj[0]); }
    }

    /// <summary>
    /// Starts a battle with template ids m to m4 in slots 1-4, where 0 leaves a slot empty. Old
    /// enemy objects and the backdrop are replaced first, then each filled slot gets stats from
    /// enemyste and an instance spaced 1.3 units apart, from 1.9 left of the player to 2.0 right.
    /// </summary>
    public void enemyon(int m, int m2, int m3, int m4, int m5) {
        bactno = 1;
        for (int i = 1; i < 5; i++) {
            if (EnemyIds[i] > 0) {
                Destroy(EnemyObjects[i]);
            }
        }
        m_particleSystem[40].Play();
        m_particleSystem[40].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y, 0);
        Destroy(mapobj[100]);
        mapobj[100] = Instantiate(mapobj[101]);
        mapobj[100].transform.position = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y, 0);
        // Ids and base speeds are cleared up to slot 5 before filling, so empty slots enter
        // battlestart1 with zero base speed.
        for (int i = 1; i <= 5; i++) {
            EnemyIds[i] = 0;
            espd[i] = 0;
        }
        EnemyIds[1] = m; EnemyIds[2] = m2; EnemyIds[3] = m3; EnemyIds[4] = m4;
        SoundEffects[12].GetComponent<AudioSource>().Play();
        // Battle music is 4, replaced by 6 if slot 1 or 2 holds an id above 20, and by 8 if slot 2
        // holds 28.
        musicons(4);
        if (EnemyIds[1] > 20) { musicons(6); }
        if (EnemyIds[2] > 20) { musicons(6); }
        if (EnemyIds[2] == 28) { musicons(8); }
        for (int i = 1; i <= 4; i++) {
            if (EnemyIds[i] > 0) {
                enemyste(i, EnemyIds[i]);
                EnemyObjects[i] = Instantiate(EnemyPrefabs[EnemyIds[i]]);
                EnemyObjects[i].gameObject.transform.position = new Vector3(PlayerObject.transform.position.x - 1.9f + (i - 1) * 1.3f, PlayerObject.transform.position.y + 1.1f, 0);
            }
        }
        // battlestart1 needs the speeds enemyste just set. btext is set last, so the first click
        // on the message box decides who moves first.
        battleon = 1;
        PlayerObject.GetComponent<mains>().battle = 1;
        battlestart1();
        bturn = 1;
        getexp = 0;
        btext = "敵が襲い掛かってきました！";
    }
    /// <summary>
    /// Stops tracks 1-8 and starts track m only while musicon is 0, so with music off this call
    /// just silences.
    /// </summary>
    public void musicons(int m) {
        music[1].GetComponent<AudioSource>().Stop();
        music[2].GetComponent<AudioSource>().Stop();
        music[3].GetComponent<AudioSource>().Stop();
        music[4].GetComponent<AudioSource>().Stop();
        music[5].GetComponent<AudioSource>().Stop();
        music[6].GetComponent<AudioSource>().Stop();
        music[7].GetComponent<AudioSource>().Stop();
        music[8].GetComponent<AudioSource>().Stop();
        if (musicon == 0) {
            music[m].GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Restores the map's music after a battle, choosing the track by the same rules as maptrans.
    /// </summary>
    public void musicons2() {
        if (mapno < 50) {
            musicons(1);
        }
        if (daytime < 7 || daytime > 18) {
            musicons(3);
        }
        if (mapno >= 50) {
            musicons(2);
        }
        if (mapno == 14 || mapno == 31) { musicons(7); }
        if (mapno >= 70) { musicons(7); }
    }
    /// <summary>
    /// Starts event m at page 1 and marks the player as in an event. Below 1000 the event plays
    /// only the first time, and an already set storyc[m] clears both flags at once; either way
    /// storyc[m] and storyck[m] are set. From 1000 up the event always plays and no flag is kept.
    /// </summary>
    public void eveon(int m) {
        PlayerObject.GetComponent<mains>().storyon = 1;
        storyon = m;
        storypage = 1;
        if (m < 1000) {
            if (storyc[m] == 0) {
                GetComponent<StoryScript>().storyon(m);
            }
            if (storyc[m] > 0) {
                PlayerObject.GetComponent<mains>().storyon = 0;
                storyon = 0;
            }
            storyc[m] = 1;
            storyck[m] = 1;
        }
        if (m >= 1000) {
            GetComponent<StoryScript>().storyon(m);
        }
    }
    /// <summary>
    /// Unlocks skills 1-8 from owned items, equipped accessories 52-54, storyc progress or
    /// data.sthdr6b[9-16]. It only sets flags to 1, so taking off an accessory does not remove its
    /// skill here.
    /// </summary>
    public void magicon() {
        if (itemno[78] > 0 || GetComponent<data>().sthdr6b[9] > 0) { cmagic[1] = 1; }
        if (storyc[92] == 1 || GetComponent<data>().sthdr6b[10] > 0) { cmagic[2] = 1; }
        if (storyc[102] == 1 || GetComponent<data>().sthdr6b[11] > 0) { cmagic[3] = 1; }
        if (storyc[103] == 1 || GetComponent<data>().sthdr6b[12] > 0) { cmagic[4] = 1; }
        if (csoubi[2] == 52 || csoubi[3] == 52 || csoubi[4] == 52 || csoubi[5] == 52 || itemno[94] > 0 || GetComponent<data>().sthdr6b[13] > 0) { cmagic[5] = 1; }
        if (csoubi[2] == 53 || csoubi[3] == 53 || csoubi[4] == 53 || csoubi[5] == 53 || itemno[95] > 0 || GetComponent<data>().sthdr6b[14] > 0) { cmagic[6] = 1; }
        if (csoubi[2] == 54 || csoubi[3] == 54 || csoubi[4] == 54 || csoubi[5] == 54 || itemno[96] > 0 || GetComponent<data>().sthdr6b[15] > 0) { cmagic[7] = 1; }
        if (storyc[140] == 1 || itemno[97] > 0 || GetComponent<data>().sthdr6b[16] > 0) { cmagic[8] = 1; }
    }
}
