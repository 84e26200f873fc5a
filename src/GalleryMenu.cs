/*
 * Runs a scene gallery screen with Unity's immediate-mode GUI. Start scales fonts to the screen,
 * plays the first music track and loads per-scene unlock flags from PlayerPrefs. OnGUI then draws
 * either a grid of thumbnail buttons for unlocked scenes or, once one is picked, that scene's text
 * page by page through StoryScript on the same GameObject. The menu flag switches between the two
 * views, and storyon and storypage carry the scene id and page between them.
 */
using UnityEngine;
public class GalleryMenu : MonoBehaviour
{
    public float width = 1024f;  //リファレンス幅
    public float height = 768f;  //リファレンス高さ
    public float aspect;//縦横比
    public float ScaleX;   //スケール幅
    public float ScaleY;      //スケール高さ
    public float buttonsize = 20f;
    public float buttonsize2 = 25f;
    public float hosei = 0;
    public GUIStyle buttonStyle;
    public GUIStyle buttonStyle3;
    public GUIStyle buttonStyle5;
    public Texture2D[] htexture;
    public GameObject[] music = new GameObject[10];
    public bool menu;
    public string storytext;
    /// <summary>
    /// Index into StoryScript.storytext; set to 1 when a scene is picked and raised by
    /// AdvanceStory.
    /// </summary>
    public int storypage;
    public GameObject storyobj;
    /// <summary>
    /// Id of the scene being viewed, matching an index of SceneUnlocked; 0 once the view returns to
    /// the grid.
    /// </summary>
    public int storyon;
    public int SkipEnabled;
    public string savethdr2;
    public string[] SaveSections = new string[200];
    /// <summary>
    /// Indexed by scene id; a value above 0 shows that scene's button.
    /// </summary>
    public int[] SceneUnlocked = new int[200];

    void Start(){
        //初期化
        ScaleX = Screen.width / width;
        ScaleY = Screen.height / height;
        aspect = ScaleX / ScaleY;
            // Font sizes follow ScaleX only: a 2048x768 screen gives ScaleX 2 and ScaleY 1, so
            // buttonsize 20 becomes 40 while Rect heights keep their reference values.
            buttonsize = buttonsize * ScaleX;
            buttonsize2 = buttonsize2 * ScaleX;
            buttonStyle.fontSize = (int)buttonsize; 
            buttonStyle3.fontSize = (int)buttonsize; 
            buttonStyle5.fontSize = (int)buttonsize2; 

//以下、システムデータの読み込みです
            musicons(1);
            // The save is comma-separated integers read from field 1 to 199, so fewer than 200
            // fields or a non-numeric field throws and the rest of Start does not run.
            savethdr2 = PlayerPrefs.GetString("sls2", "");
            if(savethdr2 != "")
            {
                SaveSections = savethdr2.Split(',');
                for(int i = 1; i < 200; i++)
                {
                    SceneUnlocked[i] = int.Parse(SaveSections[i]) ;
                }

            }

        // Runs after the unlock flags load; menu starts false so OnGUI first draws the grid.
        gameObject.GetComponent<StoryScript>().kaisous();
        menu = false;
    }




    public void OnGUI(){
        ///以下オンボタンについて、基本スタイル///////////////////////////////////////
        GUI.skin.button.fontSize=(int)buttonsize;
        if(menu == false){
        // Drawn as a button for its style; the click result is ignored.
        GUI.Button (new Rect (370f*ScaleX, 50f*ScaleY, 250f*ScaleX, 100f*ScaleY), "閲覧したいシーンを選んでください\n select  scene",buttonStyle);
            if(GUI.Button (new Rect (800f*ScaleX, 600f*ScaleY, 150f*ScaleX, 50f*ScaleY), "タイトルに戻る\nback",buttonStyle)){
                     FadeManager.Instance.LoadLevel("title" , 1.5f);

            }


            
            // Each thumbnail shows only when its unlock value is above 0; a click records the
            // scene id, restarts at page 1, switches to the text view and calls
            // StoryScript.storyon with that id. Scene 80 uses htexture[6], the others htexture[1]
            // to [5] in order.
            if(SceneUnlocked[80] > 0)
            {
            if(GUI.Button (new Rect (150f*ScaleX, 200f*ScaleY, 200f*ScaleX, 150f*ScaleY), htexture[6],buttonStyle3)){
                storyon = 80;
                storypage =1;
                menu = true;
                gameObject.GetComponent<StoryScript>().storyon(80);

    
            }
            }



            if(SceneUnlocked[84] > 0)
            {
            if(GUI.Button (new Rect (400f*ScaleX, 200f*ScaleY, 200f*ScaleX, 150f*ScaleY), htexture[1],buttonStyle3)){
                storyon = 84;
                storypage =1;
                menu = true;
                gameObject.GetComponent<StoryScript>().storyon(84);

            }
            }


            if(SceneUnlocked[90] > 0)
            {
            if(GUI.Button (new Rect (650f*ScaleX, 200f*ScaleY, 200f*ScaleX, 150f*ScaleY), htexture[2],buttonStyle3)){
                storyon = 90;
                storypage =1;
                menu = true;
                gameObject.GetComponent<StoryScript>().storyon(90);

            }
            }


            if(SceneUnlocked[95] > 0)
            {
            if(GUI.Button (new Rect (150f*ScaleX, 400f*ScaleY, 200f*ScaleX, 150f*ScaleY), htexture[3],buttonStyle3)){
                storyon = 95;
                storypage =1;
                menu = true;
                gameObject.GetComponent<StoryScript>().storyon(95);

            }
            }

            if(SceneUnlocked[100] > 0)
            {
            if(GUI.Button (new Rect (400f*ScaleX, 400f*ScaleY, 200f*ScaleX, 150f*ScaleY), htexture[4], buttonStyle3)){
                storyon = 100;
                storypage =1;
                menu = true;
                gameObject.GetComponent<StoryScript>().storyon(100);

            }
            }


            if(SceneUnlocked[104] > 0)
            {
            if(GUI.Button (new Rect (650f*ScaleX, 400f*ScaleY, 200f*ScaleX, 150f*ScaleY), htexture[5],buttonStyle3)){
                storyon = 104;
                storypage =1;
                menu = true;
                gameObject.GetComponent<StoryScript>().storyon(104);

            }
            }

            
        }

        if(menu == true)
        {
           // The text box is drawn only while the current page has text, and clicking it moves to
           // the next page.
           if(gameObject.GetComponent<StoryScript>().storytext[storypage] != "")
               {     if(GUI.Button (new Rect (100f*ScaleX, 610f*ScaleY, 760f*ScaleX, 200f*ScaleY), gameObject.GetComponent<StoryScript>().storytext[storypage], buttonStyle5))
                {
                        AdvanceStory();
                }
               }

           // Returns to the grid without resetting storypage, which the next scene click sets back
           // to 1.
           if(GUI.Button (new Rect (860f*ScaleX, 610f*ScaleY, 120f*ScaleX, 60f*ScaleY), "戻る\nback" ,buttonStyle))
                {
                    storyon = 0;
                    menu = false;
                    // Only while hobj[0] still exists is it destroyed and the listed hSE sources
                    // stopped.
                    if(gameObject.GetComponent<StoryScript>().hobj[0] != null)
                    {
                     Destroy(gameObject.GetComponent<StoryScript>().hobj[0]);
                     gameObject.GetComponent<StoryScript>().hSE[1].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[2].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[3].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[4].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[5].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[6].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[7].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[8].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[10].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[11].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[12].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[13].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[14].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[16].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[17].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[18].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[20].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[21].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[22].GetComponent<AudioSource>().Stop();
                     gameObject.GetComponent<StoryScript>().hSE[23].GetComponent<AudioSource>().Stop();
                    }
                }
        }
    }

     /// <summary>
     /// Moves one page forward and has StoryScript.storyeve load that page before the check, so the
     /// check sees the new text. Example: on page 3 of scene 80 a click calls storyeve(80, 4); if
     /// storytext[4] and storysen[1] are then both empty, the view returns to the grid.
     /// </summary>
     public void AdvanceStory(){
                storypage++;
                gameObject.GetComponent<StoryScript>().storyeve(storyon , storypage);
                if(gameObject.GetComponent<StoryScript>().storytext[storypage] == "" && gameObject.GetComponent<StoryScript>().storysen[1] == "")
                {
                    storyon = 0;
                    menu = false;
                }
    }


    /// <summary>
    /// Stops music[1] whatever m is, then plays music[m]; m must index a filled slot.
    /// </summary>
    public void musicons(int m)
       {
            music[1].GetComponent<AudioSource>().Stop();
            music[m].GetComponent<AudioSource>().Play();


       }

	void Update ()
	{
	}

}
