using UnityEngine;

/// <summary>
/// Loads and saves MainController's state through PlayerPrefs, under the keys that title.cs writes
/// for a new game: sl1-sl6 for money, day, map, minutes, hour and tensi, sls1-sls5 for the story
/// flags, the seen flags, the inventory, the equipment and the consumables 61-70, and sls6 for the
/// carry-over flags.
/// </summary>
public class data : MonoBehaviour
{
    /// <summary>
    /// The 20 carry-over flags from sls6, by carry-over item number. All zero when sls6 is empty.
    /// </summary>
    public int[] sthdr6b = new int[20];

    public void loaddate()
    {
        MainController mc = GetComponent<MainController>();
        // The defaults are the new game's values that title.cs writes on reset.
        mc.money = PlayerPrefs.GetInt("sl1", 0);
        mc.day = PlayerPrefs.GetInt("sl2", 1);
        mc.mapno = PlayerPrefs.GetInt("sl3", 1);
        mc.daymin = PlayerPrefs.GetInt("sl4", 0);
        mc.daytime = PlayerPrefs.GetInt("sl5", 18);
        mc.tensi = PlayerPrefs.GetInt("sl6", 0);
        string story = PlayerPrefs.GetString("sls1", "");
        mc.storyc = load(story, 200);
        mc.storyck = load(PlayerPrefs.GetString("sls2", ""), 200);
        // The valuables pages of the menu reach item 130.
        mc.itemno = load(PlayerPrefs.GetString("sls3", ""), 131);
        mc.csoubi = load(PlayerPrefs.GetString("sls4", ""), 6);
        sthdr6b = load(PlayerPrefs.GetString("sls6", ""), 20);
        // The title carries the consumables over on their own, so they are put over the inventory.
        string consumables = PlayerPrefs.GetString("sls5", "");
        if (consumables != "")
        {
            System.Array.Copy(load(consumables, 10), 0, mc.itemno, 61, 10);
        }
        // Carry-over item 4 gives a new game 10 each of items 61 and 62.
        if (story == "" && sthdr6b[4] > 0)
        {
            mc.itemno[61] += 10;
            mc.itemno[62] += 10;
        }
        mc.LoadCharacterStats();
        mc.CharHp = mc.CharMaxHp;
        mc.CharMp = mc.CharMaxMp;
    }

    /// <summary>
    /// Writes the keys that loaddate reads, but for sls6, which only the title writes. The music
    /// setting goes to thkkbgm, where MainController and the title read it.
    /// </summary>
    public void savedate()
    {
        MainController mc = GetComponent<MainController>();
        PlayerPrefs.SetInt("sl1", mc.money);
        PlayerPrefs.SetInt("sl2", mc.day);
        PlayerPrefs.SetInt("sl3", mc.mapno);
        PlayerPrefs.SetInt("sl4", mc.daymin);
        PlayerPrefs.SetInt("sl5", mc.daytime);
        PlayerPrefs.SetInt("sl6", mc.tensi);
        PlayerPrefs.SetString("sls1", string.Join(",", mc.storyc));
        PlayerPrefs.SetString("sls2", string.Join(",", mc.storyck));
        PlayerPrefs.SetString("sls3", string.Join(",", mc.itemno));
        PlayerPrefs.SetString("sls4", string.Join(",", mc.csoubi));
        PlayerPrefs.SetString("sls5", string.Join(",", new System.ArraySegment<int>(mc.itemno, 61, 10)));
        PlayerPrefs.SetInt("thkkbgm", mc.musicon);
    }

    /// <summary>
    /// Reads n comma-separated integers; an empty string gives n zeros.
    /// </summary>
    int[] load(string s, int n)
    {
        int[] values = new int[n];
        if (s != "")
        {
            string[] parts = s.Split(',');
            for (int i = 0; i < n; i++)
            {
                values[i] = int.Parse(parts[i]);
            }
        }
        return values;
    }
}
