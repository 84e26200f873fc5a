using UnityEngine;

/// <summary>
/// Story events. storyon loads an event's pages and choices, and storyeve runs what a page does,
/// and the event's closing effect once its pages are done. In the gallery (kaisous) the scenes
/// play their pages, pictures and sounds only.
/// </summary>
public class StoryScript : MonoBehaviour
{
    /// <summary>
    /// The pages of the event, from index 1, with "" after the last one, and the portraits left
    /// and right of each page (indexes into MainController.ctexture, 0 for none).
    /// </summary>
    public string[] storytext = new string[20];
    public int[] storychara = new int[20];
    public int[] storychara2 = new int[20];
    /// <summary>
    /// The two choices shown after the last page, "" where the event has none.
    /// </summary>
    public string[] storysen = new string[3];
    /// <summary>
    /// hobjno[5] is the scene (1-6) on show, 0 when none.
    /// </summary>
    public int[] hobjno = new int[6];
    /// <summary>
    /// hobj[0] is the picture on show, a copy of one of the scenes' pictures in hobj[1-6].
    /// </summary>
    public GameObject[] hobj = new GameObject[7];
    /// <summary>
    /// The scenes' sounds: scene n plays hSE[n].
    /// </summary>
    public GameObject[] hSE = new GameObject[24];
    public GameObject[] setuobj = new GameObject[1];

    private bool kaisou;

    // The six scene events that the gallery offers, as scenes 1-6.
    private static readonly int[] Scenes = { 80, 84, 90, 95, 100, 104 };

    // One row a page, in order: the event, the portraits left and right, and the text.
    private static readonly (int eve, int chara, int chara2, string text)[] Pages =
    {
        (1, 40, 0, "今日からこの学園での生活が始まる。"),
        (1, 40, 1, "「ようこそ、新入生さん！ 困ったことがあったら何でも聞いてね。」"),
        (1, 40, 1, "「さて、まずはどうする？」"),
        (2, 40, 1, "「じゃあ、ついてきて！」 学園の中を案内してもらった。"),
        (3, 40, 0, "一人で学園の中を見て回った。"),
        (50, 40, 0, "物陰から魔物が飛び出してきた！"),
        (50, 40, 0, "「戦うしかない！」"),
        (51, 40, 1, "「すごい！ 魔物を追い払ったんだね！」"),
        (60, 40, 0, "約束の日が来た。空が暗く染まっていく……"),
        (60, 40, 0, "裁きの天使が舞い降りてきた！"),
        (62, 40, 0, "戦いは終わった……"),
        (80, 0, 0, "夕暮れの教室で、二人きりになった。"),
        (80, 0, 0, "「……また明日ね。」"),
        (84, 0, 0, "休みの日に、二人で街へ出かけた。"),
        (84, 0, 0, "「次はどこへ行こうか？」"),
        (90, 0, 0, "図書館で一緒に魔導書を読んだ。"),
        (90, 0, 0, "「この魔法、一緒に練習しよう！」"),
        (95, 0, 0, "雨の日、一つの傘で帰った。"),
        (95, 0, 0, "「……濡れてない？」"),
        (100, 0, 0, "夜の屋上で星を見上げた。"),
        (100, 0, 0, "「きれいだね。」"),
        (104, 0, 0, "学園祭の夜、二人で踊った。"),
        (104, 0, 0, "「ずっと覚えていてね。」"),
        (110, 40, 1, "天使を退け、学園に平和が戻った。"),
        (110, 0, 0, "ＥＮＤ１　学園の平和"),
        (117, 40, 0, "力及ばず、学園は光に包まれた……"),
        (117, 0, 0, "ＥＮＤ２　やり直しの朝"),
        (1000, 40, 0, "ぐっすり眠った。HPとMPが全快した。"),
        (1001, 40, 1, "「はい、これで大丈夫！」 HPとMPが全快した。")
    };

    /// <summary>
    /// Loads event m, after clearing what the previous one left. A scene shows its picture and
    /// plays its sound until it ends.
    /// </summary>
    public void storyon(int m)
    {
        sceneend();
        for (int i = 0; i < storytext.Length; i++)
        {
            storytext[i] = "";
            storychara[i] = 0;
            storychara2[i] = 0;
        }
        storysen[1] = "";
        storysen[2] = "";
        int page = 1;
        foreach (var p in Pages)
        {
            if (p.eve == m)
            {
                storytext[page] = p.text;
                storychara[page] = p.chara;
                storychara2[page] = p.chara2;
                page++;
            }
        }
        // The opening ends with a choice: MainController starts event 2 or 3.
        if (m == 1)
        {
            storysen[1] = "案内してもらう";
            storysen[2] = "一人で見て回る";
        }
        int scene = System.Array.IndexOf(Scenes, m) + 1;
        if (scene > 0)
        {
            hobj[0] = Instantiate(hobj[scene]);
            hobjno[5] = scene;
            hSE[scene].GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Runs page `page` of event m. The pages only show their text; once `page` is past the last
    /// one, the event closes with its effect.
    /// </summary>
    public void storyeve(int m, int page)
    {
        if (storytext[page] != "")
        {
            return;
        }
        sceneend();
        if (kaisou)
        {
            return;
        }
        MainController mc = GetComponent<MainController>();
        // The story battle, with a poisoning and a binding enemy: MainController plays event 51
        // on a win.
        if (m == 50)
        {
            mc.enemyon(3, 21, 23, 0, 0);
            mc.end = 51;
        }
        // The day limit leads to the final battle, and MainController then to event 62.
        if (m == 60)
        {
            mc.enemyon(25, 0, 0, 0, 0);
            mc.end = 110;
        }
        // After the final battle, the ending that MainController left in end.
        if (m == 62)
        {
            mc.eveon(mc.end);
        }
        // The endings save the game and go back to the title, whose carry-over screen they open.
        if (m == 110 || m == 117)
        {
            GetComponent<data>().savedate();
            FadeManager.Instance.LoadLevel("title", 1.5f);
        }
    }

    /// <summary>
    /// Gallery mode: no effect reaches MainController, which the gallery does not have.
    /// </summary>
    public void kaisous()
    {
        kaisou = true;
    }

    // Takes the scene's picture away and stops its sound.
    void sceneend()
    {
        if (hobjno[5] > 0)
        {
            Destroy(hobj[0]);
            hSE[hobjno[5]].GetComponent<AudioSource>().Stop();
            hobjno[5] = 0;
        }
    }
}
