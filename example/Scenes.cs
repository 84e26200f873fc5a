// Stands in for the game's three Unity scenes, "title", "main" and "kaisou": each builds the objects
// that the scripts look up or index, with the values the editor would have set. The art is blank,
// and sounds and particles are components that play nothing.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.Register("title", TitleScene);
        Engine.Register("main", MainScene);
        Engine.Register("kaisou", KaisouScene);
    }

    static void TitleScene()
    {
        title menu = new GameObject("title").AddComponent<title>();
        menu.musicobj = Sound("music");
        // Carry-over items 1-8 cost 10 points, the skills 9-16 cost 20.
        for (int i = 1; i <= 16; i++)
        {
            menu.hikitugip[i] = i <= 8 ? 10 : 20;
        }
        new GameObject("FadeManager").AddComponent<FadeManager>();
    }

    static void MainScene()
    {
        GameObject mainc = new GameObject("mainc");
        MainController mc = mainc.AddComponent<MainController>();
        mainc.AddComponent<data>();
        mainc.AddComponent<charaste>();
        Scenery(mainc.AddComponent<StoryScript>());

        GameObject player = new GameObject("Player");
        player.tag = "Player";
        mains walker = player.AddComponent<mains>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<BoxCollider2D>();
        walker.mainobj = mainc;
        walker.m_shotInterval = 0.5f;
        walker.shot = Engine.Prefab("shot");
        // Aimed the way the player first faces, to the right.
        walker.shot.AddComponent<Shot>().m_velocity = new Vector3(0.2f, 0, 0);
        mc.PlayerObject = player;
        // The accessory list opens on the robes page.
        mc.MenuSubPage = 1;

        mc.music = Sounds("music", 9);
        mc.SoundEffects = Sounds("se", 13);
        mc.m_particleSystem = new ParticleSystem[41];
        for (int i = 0; i < 41; i++)
        {
            mc.m_particleSystem[i] = new GameObject("particle" + i).AddComponent<ParticleSystem>();
        }
        mc.ctexture = new Texture2D[45];
        for (int i = 0; i < 45; i++)
        {
            mc.ctexture[i] = Art("ctexture" + i);
        }
        mc.EnemyObjects = new GameObject[11];
        mc.EnemyPrefabs = new GameObject[40];
        for (int i = 1; i < 40; i++)
        {
            mc.EnemyPrefabs[i] = Engine.Prefab("monster" + i);
        }
        // Status 1 of an enemy and 2 of the player are poison, 3 is slip.
        mc.cjoutai = new string[] { "", "毒", "毒", "スリップ" };
        mc.cmagic = new int[11];
        mc.EnemyIds = new int[6];
        mc.EnemyHp = new int[6];
        mc.eatk = new int[6];
        mc.espd = new int[6];
        mc.exp = new int[6];
        mc.eatkup = new int[6];
        mc.espdup = new int[6];
        mc.ejoutai1 = new int[6];
        mc.ejoutait = new int[6];
        mc.batno = new int[6];
        mc.batnospd = new int[6];

        mc.mapobj = new GameObject[102];
        for (int i = 1; i < 100; i++)
        {
            mc.mapobj[i] = Engine.Prefab("map" + i);
        }
        GameObject map1 = mc.mapobj[1];
        StoryTrigger talk = Trigger(map1, "talk", 2, 1, 0);
        talk.storyno = 1;
        talk.stext = new string[] { "", "「こんにちは！ 今日もいい天気だね。」", "「また後でね。」" };
        Trigger(map1, "seller", -2, 1, 10);
        Trigger(map1, "shop", -4, 1, 11);
        Trigger(map1, "healer", 4, 1, 12);
        GameObject field = Child(map1, "enemy", 0, 3);
        enemys enemy = field.AddComponent<enemys>();
        enemy.EnemyNumber = 1;
        enemy.EnemyNumber2 = 2;
        // Sensors left, right, below and above, in the order that cidou uses.
        enemy.ecobj = new GameObject[5];
        float[] sx = { 0, -0.5f, 0.5f, 0, 0 };
        float[] sy = { 0, 0, 0, -0.5f, 0.5f };
        for (int i = 1; i < 5; i++)
        {
            enemy.ecobj[i] = Child(field, "sensor" + i, sx[i], sy[i]);
            enemy.ecobj[i].AddComponent<BoxCollider2D>();
        }
        GameObject lamp = Child(map1, "lamp", -2, -2);
        lamp.AddComponent<DaytimeHiddenObject>().thisobject = lamp;
        Event(map1, "event50", 3, -2, 50);
        Event(map1, "scene80", 5, -2, 80);
        // The room that 部屋に戻る leads to: the bed is there at any hour.
        Trigger(mc.mapobj[4], "bed", 1.3f, 3.5f, 9).time = 1;
        mc.mapobj[101] = new GameObject("night");
        mc.mapobj[101].AddComponent<Renderer>();

        new GameObject("FadeManager").AddComponent<FadeManager>();
    }

    static void KaisouScene()
    {
        GameObject menu = new GameObject("kaisou");
        GalleryMenu gallery = menu.AddComponent<GalleryMenu>();
        Scenery(menu.AddComponent<StoryScript>());
        gallery.music = Sounds("music", 10);
        gallery.htexture = new Texture2D[7];
        for (int i = 1; i < 7; i++)
        {
            gallery.htexture[i] = Art("htexture" + i);
        }
        new GameObject("FadeManager").AddComponent<FadeManager>();
    }

    // The scenes' pictures and sounds.
    static void Scenery(StoryScript story)
    {
        for (int i = 1; i < 7; i++)
        {
            story.hobj[i] = Engine.Prefab("picture" + i);
        }
        story.hSE = Sounds("hSE", 24);
    }

    static StoryTrigger Trigger(GameObject map, string name, float x, float y, int mise)
    {
        StoryTrigger trigger = Child(map, name, x, y).AddComponent<StoryTrigger>();
        trigger.mise = mise;
        trigger.thisobject = trigger.gameObject;
        return trigger;
    }

    // A story event that appears once the opening (event 1) has played.
    static void Event(GameObject map, string name, float x, float y, int eveno)
    {
        storyeve eve = Child(map, name, x, y).AddComponent<storyeve>();
        eve.eveno = eveno;
        eve.eves = 1;
        eve.thisobject = eve.gameObject;
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.position = parent.transform.position + new Vector3(x, y, 0);
        return child;
    }

    static GameObject Sound(string name)
    {
        GameObject sound = new GameObject(name);
        sound.AddComponent<AudioSource>();
        return sound;
    }

    static GameObject[] Sounds(string name, int count)
    {
        GameObject[] sounds = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            sounds[i] = Sound(name + i);
        }
        return sounds;
    }

    static Texture2D Art(string name)
    {
        Texture2D art = new Texture2D(1, 1);
        art.name = name;
        return art;
    }
}
