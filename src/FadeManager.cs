/*
 * Fades the screen to black over a given number of seconds, switches scene, then fades back in.
 * LoadLevel starts a coroutine that drives fadeAlpha and isFading, and OnGUI reads them on each
 * GUI pass to draw a full-screen tinted overlay.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
    private Texture2D blackTexture;
    private float fadeAlpha;
    private bool isFading;

    void Start()
    {
        blackTexture = new Texture2D(1, 1);
    }

    public void OnGUI()
    {   
        // フェード中は現在の透明度で黒テクスチャを描画
        if (isFading)
        {
            GUI.color = new Color(0, 0, 0, fadeAlpha);
            GUI.DrawTexture( new Rect(0, 0, Screen.width, Screen.height), blackTexture);
        }
    }
    // 画面遷移
    public void LoadLevel( string scene, float interval)
    {
        StartCoroutine(TransScene( scene, interval));
    }
    // シーンをフェードを行いながら読み込む
    private IEnumerator TransScene (string scene, float interval)
    {
        isFading = true;
        
        float time = 0;
        while (time <= interval)
        {
            // With interval 2 and time 1, alpha is 0.5. Time counts up by frame time, so the last
            // pass can stop just short of full black.
            fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
            time += Time.deltaTime;
            yield return 0;
        }

        Application.LoadLevel(scene);
        
        time = 0;
        while (time <= interval)
        {
            fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
            time += Time.deltaTime;
            yield return 0;
        }
        isFading = false;
    }
}
