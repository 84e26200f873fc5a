/*
 * Runs the title menu. Start scales the GUI to the screen, plays or skips the music from a stored
 * setting, and parses two stored save headers into int arrays. OnGUI then draws one of three
 * screens chosen by LoadState. The start button either loads the main scene directly or, when the
 * first header has any of entries 110 to 118 set, opens a carry-over screen whose points come from
 * the second header. That screen toggles items against a point budget, rewrites PlayerPrefs,
 * stores the choices and loads the main scene.
 */
using UnityEngine;

public class title : MonoBehaviour
{
    public float aspect;
    public float ScaleX;
    public float ScaleY;
    public float hosei;
    public float width = 1024;
    public float height = 768;
    public float buttonsize = 20;
    public GUIStyle buttonStyle;
    public GUIStyle buttonStyle2;
    public GUIStyle buttonStyle3;
    public int music;
    public GameObject musicobj;
    public int LoadState;
    public int ResetState;
    public string savethdr1;
    public string[] SaveHeaderParts1 = new string[200];
    public int[] SaveHeaderValues1 = new int[200];
    public string savethdr2;
    public string[] SaveHeaderParts2 = new string[200];
    public int[] SaveHeaderValues2 = new int[200];
    public string[] hikituginame = new string[20];
    public int[] hikitugi = new int[20];
    public int[] hikitugip = new int[20];
    public string[] hikitugisb = new string[20];
    public string hikitugis;
    public int TakeoverPoints;
    public int page;
    // Start is called before the first frame update
    void Start()
    {

        // Scale factors against a 1024x768 layout, and every Rect in OnGUI multiplies its layout
        // coordinates by them. At 1920x1080, ScaleX is 1.875 and ScaleY is 1.40625.
        ScaleX = Screen.width / width;
        ScaleY = Screen.height / height;
        aspect = ScaleX / ScaleY;

        

        // Font size follows the width only, so 20 at 1920 wide becomes 37.5, cast to 37 in the
        // styles.
        buttonsize = buttonsize * ScaleX;

        buttonStyle.fontSize = (int)(buttonsize);
        buttonStyle2.fontSize = (int)(buttonsize);
        buttonStyle3.fontSize = (int)(buttonsize);

        music = PlayerPrefs.GetInt("thkkbgm", 0);
        // The source is stopped first so it stays silent unless the stored setting is 0, the
        // default when the key is missing, in which case it plays again from the start.
        musicobj.GetComponent<AudioSource>().Stop();
        if (music == 0)
        {
            musicobj.GetComponent<AudioSource>().Play();
        }

        savethdr1 = PlayerPrefs.GetString("sls1", "");
        savethdr2 = PlayerPrefs.GetString("sls2","");

        // An empty string means no header was stored, and the values array stays all zero, which
        // the start button reads as no carry-over. Otherwise the string must split into at least
        // 200 integer parts, and part 0 is never parsed.
        if (savethdr1 != "")
        {
            SaveHeaderParts1 = savethdr1.Split(',');
            for (int i = 1; i < 200; i++)
            {
                SaveHeaderValues1[i] = int.Parse(SaveHeaderParts1[i]);
            }
        }

        // Same parsing for the second header, which only feeds the point count in the start
        // button.
        if (savethdr2 != "")
        {
            SaveHeaderParts2 = savethdr2.Split(',');
            for (int i = 1; i < 200; i++)
            {
                SaveHeaderValues2[i] = int.Parse(SaveHeaderParts2[i]);
            }
        }
    }



    /// <summary>
    /// Runs for each GUI event. GUI.Button returns true only on the event where it was clicked, and
    /// calls whose result is ignored serve as labels. LoadState 1 shows only the loading label, 0
    /// shows the menu and 3 shows the carry-over screen.
    /// </summary>
    public void OnGUI()
    {
        GUI.skin.button.fontSize = (int)(buttonsize);

        

        if (LoadState == 1)
        {//------------Loading
            GUI.Button(new Rect(800*ScaleX, 670*ScaleY, 200*ScaleX, 90*ScaleY), "Lording...",buttonStyle2);

        }

        if (LoadState == 0)
        {

            if (GUI.Button(new Rect(150 * ScaleX, 670 * ScaleY, 200 * ScaleX, 90 * ScaleY), "スタート\nstart", buttonStyle))
            {//------モード決定
                // Any of entries 110 to 118 in the first header above zero opens the carry-over
                // screen. The all-zero check below is its exact complement, so exactly one of the
                // two runs per click.
                if (SaveHeaderValues1[110] > 0 || SaveHeaderValues1[111] > 0 || SaveHeaderValues1[112] > 0 || SaveHeaderValues1[113] > 0 || SaveHeaderValues1[114] > 0 || SaveHeaderValues1[115] > 0 || SaveHeaderValues1[116] > 0 || SaveHeaderValues1[117] > 0 || SaveHeaderValues1[118] > 0)
                {
                    LoadState = 3;


                    // Points are recomputed on each click: 10 for each of entries 110 to 116 of
                    // the second header that is above zero, giving 0 to 70. Three set entries give
                    // 30.
                    TakeoverPoints = 0;
                    for (int i = 1; i < 8; i++)
                    {
                        if (SaveHeaderValues2[109 + i] > 0)
                        {
                            TakeoverPoints = TakeoverPoints + 10;
                        }
                    }

                    string[] names ={"",
"装備中の装備引継ぎ\nEquipment being equipped"
,"消耗品引継ぎ\nConsumables"
,"資金引継ぎ\nmoney"
,"薬草、マジックポーションα10個セット\nHerbs, magic potion α 10 pieces"
                ,"天使の塔解放\nLiberation of the Tower of Angels"
                ,"日数制限無しモード\nUnlimited days mode"
                ,"獲得資金10倍モード\nEarn funds 10 times mode"
                ,"初期ステ10倍モード\nInitial stage 10 times mode"
                ,"スリップクレイドル:敵一体にスリップ付与\n消費MP：5\nGive slip to one enemy"
                ,"シャインアロー:敵一体にダメージ\n消費MP：10\nDamage to one enemy"
                ,"ポイゾナー:敵一体に毒付与\n消費MP：10\nPoison one enemy"
                ,"ウィンドブレーカー:敵全員に小ダメージ\n消費MP：10\nDamage all enemies"
                ,"シルフストーム:敵全員にダメージ\n消費MP：20\nDamage all enemies"
                ,"キュア:HP回復状態異常回復\n消費MP：20\nHP recovery status abnormal recovery"
                ,"サラマンダーフレア:敵一体に大ダメージ\n消費MP：30\nDamage to one enemy"
                ,"フォールスター:敵全員に大ダメージ\n消費MP：40\nDamage all enemies"
                };

                    // Copies the 16 labels into slots 1 to 16, and slot 0 and slots 17 to 19 keep
                    // their values.
                    for (int i = 1; i < names.Length; i++)
                    {
                        hikituginame[i] = names[i];
                    }


                }

                if (SaveHeaderValues1[110] == 0 && SaveHeaderValues1[111] == 0 && SaveHeaderValues1[112] == 0 && SaveHeaderValues1[113] == 0 && SaveHeaderValues1[114] == 0 && SaveHeaderValues1[115] == 0 && SaveHeaderValues1[116] == 0 && SaveHeaderValues1[117] == 0 && SaveHeaderValues1[118] == 0)
                {
                    LoadState = 1;
                    FadeManager.Instance.LoadLevel("main", 1.5f);
                }
            }
            // Only arms the confirm step, and nothing is cleared until the confirm button is
            // pressed.
            if (GUI.Button(new Rect(650 * ScaleX, 670 * ScaleY, 200 * ScaleX, 90 * ScaleY), "リセット\nreset", buttonStyle))
            {
                ResetState = 1;
            }
            if (GUI.Button(new Rect(400 * ScaleX, 670 * ScaleY, 200 * ScaleX, 90 * ScaleY), "回想\nScene Recollection", buttonStyle))
            {
                LoadState = 1;
                FadeManager.Instance.LoadLevel("kaisou", 1.5f);
            }


            if (ResetState == 1)
            {
                if (GUI.Button(new Rect(700 * ScaleX, 450 * ScaleY, 100 * ScaleX, 90 * ScaleY), "リセットする\nreset", buttonStyle))
                {
                    ResetState = 2;
                    // Writes the same fixed starting values as the carry-over start does, but also
                    // clears sls2, which that path keeps.
                    PlayerPrefs.SetInt("sl1", 0);
                    PlayerPrefs.SetInt("sl2", 1);
                    PlayerPrefs.SetInt("sl3", 1);
                    PlayerPrefs.SetInt("sl4", 0);
                    PlayerPrefs.SetInt("sl5", 18);
                    PlayerPrefs.SetInt("sl6", 0);

                    PlayerPrefs.SetString("sls1", "");
                    PlayerPrefs.SetString("sls2", "");
                    PlayerPrefs.SetString("sls3", "");
                    PlayerPrefs.SetString("sls4", "");
                    PlayerPrefs.SetString("sls5", "");
                    PlayerPrefs.SetString("sls6", "");
                    // The headers read at Start are gone too, so スタート opens no carry-over screen.
                    SaveHeaderValues1 = new int[200];
                    SaveHeaderValues2 = new int[200];

                }
                if (GUI.Button(new Rect(850 * ScaleX, 450 * ScaleY, 100 * ScaleX, 90 * ScaleY), "キャンセル\ncancel", buttonStyle))
                {
                    ResetState = 0;
                }
            }
            // After a reset, the confirm and cancel buttons are gone and this label stands in
            // their place. Pressing reset again arms a new confirm.
            if (ResetState == 2)
            {
                GUI.Button(new Rect(700 * ScaleX, 450 * ScaleY, 100 * ScaleX, 90 * ScaleY), "リセットされましたreseted", buttonStyle);
            }

        }


        if (LoadState == 3)
        {//引継ぎ設定
            GUI.Button(new Rect(150 * ScaleX, 0 * ScaleY, 700 * ScaleX, 100 * ScaleY), "引き継ぎ・獲得したい項目を選んでください。\n到達したエンディング数、周回数などにより引継ぎポイントが増えます。\n引継ぎポイント：" + TakeoverPoints + "\nPlease select the item you want to take over / acquire", buttonStyle3);

            // Each page shows eight items: the left column is i + page*8 and the right column is
            // that plus 4. Page 0 covers items 1 to 8 and page 1 covers items 9 to 16. On page 1,
            // i = 2 gives item 10 on the left and item 14 on the right.
            for (int i = 1; i < 5; i++)
            {
                GUI.Button(new Rect(10 * ScaleX, (i * 140 - 30) * ScaleY, 350 * ScaleX, 130 * ScaleY), hikituginame[i + page * 8] + "\n消費引継ぎポイント：" + hikitugip[i + page * 8] + "\nTakeover point", buttonStyle3);
                // The ON button is drawn only for an item that is off and affordable, so the
                // points never drop below zero. Turning an item OFF refunds its cost from
                // hikitugip.
                if (hikitugi[i + page * 8] == 0 && TakeoverPoints >= hikitugip[i + page * 8] && GUI.Button(new Rect(370 * ScaleX, (i * 140 - 30) * ScaleY, 100 * ScaleX, 130 * ScaleY), "ONにする", buttonStyle))
                {
                    hikitugi[i + page * 8] = 1;
                    TakeoverPoints = TakeoverPoints - hikitugip[i + page * 8];
                }
                if (hikitugi[i + page * 8] == 1 && GUI.Button(new Rect(370 * ScaleX, (i * 140 - 30) * ScaleY, 100 * ScaleX, 130 * ScaleY), "OFFにする", buttonStyle))
                {
                    hikitugi[i + page * 8] = 0;
                    TakeoverPoints = TakeoverPoints + hikitugip[i + page * 8];
                }
            }
            for (int i = 1; i < 5; i++)
            {
                GUI.Button(new Rect(500 * ScaleX, (i * 140 - 30) * ScaleY, 350 * ScaleX, 130 * ScaleY), hikituginame[i + page * 8 + 4] + "\n消費引継ぎポイント：" + hikitugip[i + page * 8 + 4] + "\nTakeover point", buttonStyle3);
                if (hikitugi[i + page * 8 + 4] == 0 && TakeoverPoints >= hikitugip[i + page * 8 + 4] && GUI.Button(new Rect(860 * ScaleX, (i * 140 - 30) * ScaleY, 100 * ScaleX, 130 * ScaleY), "onにする", buttonStyle))
                {
                    hikitugi[i + page * 8 + 4] = 1;
                    TakeoverPoints = TakeoverPoints - hikitugip[i + page * 8 + 4];
                }
                if (hikitugi[i + page * 8 + 4] == 1 && GUI.Button(new Rect(860 * ScaleX, (i * 140 - 30) * ScaleY, 100 * ScaleX, 130 * ScaleY), "OFFにする", buttonStyle))
                {
                    hikitugi[i + page * 8 + 4] = 0;
                    TakeoverPoints = TakeoverPoints + hikitugip[i + page * 8 + 4];
                }
            }

            // Only two pages exist, and each arrow shows on the page it leaves.
            if (page == 0 && GUI.Button(new Rect(600 * ScaleX, 670 * ScaleY, 100 * ScaleX, 90 * ScaleY), ">", buttonStyle))
            {
                page = 1;
            }
            if (page == 1 && GUI.Button(new Rect(300 * ScaleX, 670 * ScaleY, 100 * ScaleX, 90 * ScaleY), "<", buttonStyle))
            {
                page = 0;
            }
            if (GUI.Button(new Rect(100 * ScaleX, 670 * ScaleY, 200 * ScaleX, 90 * ScaleY), "この設定でスタート\nstart", buttonStyle))
            {
                // Items 1 to 3 decide which saved data survives. When off, they clear sls4, sls5
                // and sl1 respectively, and when on, they leave them for the main scene.
                if (hikitugi[1] == 0)
                {
                    PlayerPrefs.SetString("sls4", "");
                }
                if (hikitugi[2] == 0)
                {
                    PlayerPrefs.SetString("sls5", "");
                }
                if (hikitugi[3] == 0)
                {
                    PlayerPrefs.SetInt("sl1", 0);
                }

                // The remaining keys are reset every time, and sls2 is not touched here.
                PlayerPrefs.SetInt("sl2", 1);
                PlayerPrefs.SetInt("sl3", 1);
                PlayerPrefs.SetInt("sl4", 0);
                PlayerPrefs.SetInt("sl5", 18);
                PlayerPrefs.SetInt("sl6", 0);

                PlayerPrefs.SetString("sls1", "");
                PlayerPrefs.SetString("sls3", "");

                // All 20 toggle states are joined into a comma list such as "0,1,0,..." and stored
                // under sls6. Index 0 is included, though the screen shows no item 0.
                for (int i = 0; i < 20; i++)
                {
                    hikitugisb[i] = hikitugi[i].ToString();
                }
                hikitugis = string.Join(",", hikitugisb);
                PlayerPrefs.SetString("sls6", hikitugis);


                // Setting LoadState to 1 hides every menu button on later GUI passes, so no button
                // here can start the load again.
                LoadState = 1;
                FadeManager.Instance.LoadLevel("main", 1.5f);
            }
        }
    }
}
