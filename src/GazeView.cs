/*
 * Records the mouse position at every fixed step until Manager.Complete_flag becomes 1, then
 * freezes the samples, writes them to a CSV log and hands them to HeatMap_Calc.Calc_Class on a
 * worker thread. The worker raises heatmap_flag when Calc returns, and FixedUpdate polls that flag
 * to load test.png into image_canvas as a sprite. OnGUI draws the recorded path over the screen.
 * Three end buttons fire either on a click or after the pointer rests on them for a second.
 * Eyepos_x and Eyepos_y are static and are replaced with new lists in Start, so each start begins
 * with no samples.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using HeatMap_Calc;

public class GazeView : MonoBehaviour
{
    /// <summary>
    /// Elapsed seconds at each sample; index i lines up with Eyepos_x[i] and Eyepos_y[i] because
    /// all three lists are appended in the same step.
    /// </summary>
    List<float> GameTime = new List<float>();
    /// <summary>
    /// Mouse x per sample in pixels, taken from Input.mousePosition, whose origin is the
    /// bottom-left corner; being static, it outlives this component until Start replaces it.
    /// </summary>
    public static List<float> Eyepos_x;
    public static List<float> Eyepos_y;
    List<GameObject> points = new List<GameObject>();
    private float timer;
    private string filename;
    private string fileDate;
    private int time;
    private bool read_flag;
    private int pointRadius = 20;

    Thread thread;
    private int count;
    /// <summary>
    /// Sample count frozen at completion; EyeLog writes exactly this many rows.
    /// </summary>
    private int countend;
    /// <summary>
    /// 0 while sampling; set to 1 on completion so that the freeze, the heatmap start and the log
    /// run just once.
    /// </summary>
    private int countstop;
    string gamestarttime;
    private bool restart_flg;
    private bool title_flg;
    private bool exit_flg;
    /// <summary>
    /// Seconds the pointer has rested on each button; reaching 1 triggers the button, and leaving
    /// the button resets the timer to 0.
    /// </summary>
    private float restart_timer;
    private float title_timer;
    private float exit_timer;

    GameObject btn_se;
    int btn_width;
    int btn_height;
    /// <summary>
    /// Top edge of the button row in mouse coordinates, where y grows upward; OnGUI converts it
    /// with Screen.height - btn_y.
    /// </summary>
    int btn_y;
    int btn_x_title;
    int btn_x_restart;
    int btn_x_end;
    GUISkin btn_skin;

    public Texture2D pointTexture; // 視線の描画に使用する画像
    public GameObject image_canvas;
    public bool createPrimitive;
    public Camera camera;

    Vector3[] positionArray;
    int[,] pos_calc;

    int[] resolution;
    int datacount;
    /// <summary>
    /// Set to 1 by the worker thread when Calc returns, and set back to 0 after FixedUpdate has
    /// shown the image.
    /// </summary>
    int heatmap_flag;
    int i;

    bool read_flag2;

    /// <summary>
    /// Copies the samples into an n-by-2 int array, truncating fractions, and records the screen
    /// size, then runs Calc on a new thread so the frame loop keeps going. It also sets resolution
    /// and datacount, which EyeLog reads, so it has to run before EyeLog.
    /// </summary>
    void CreateHeatMap()
    {
        datacount = Eyepos_x.Count;
        pos_calc = new int[Eyepos_x.Count, 2];
        resolution = new int[2];
        resolution[0] = Screen.width;
        resolution[1] = Screen.height;
        for (i = 0; i < Eyepos_x.Count; i++)
        {
            pos_calc[i, 0] = (int)Eyepos_x[i];
            pos_calc[i, 1] = (int)Eyepos_y[i];
        }
        //スレッドの作成
        thread = new Thread(new ThreadStart(ThreadWork));
        //スレッドを開始
        thread.Start();
    }

    //ThreadStartのデリゲートで設定したメソッド
    private void ThreadWork()
    {
        // Runs on the worker thread; the flag is raised after Calc returns, and FixedUpdate picks
        // it up on a later step.
        var Calc_Class = new HeatMap_Calc.Calc_Class();
        Calc_Class.Calc(pos_calc, resolution, datacount, 30);
        heatmap_flag = 1;
    }




    /// <summary>
    /// Reads the whole file and takes the size from the PNG header, whose IHDR chunk stores width
    /// and height as big-endian 4-byte integers at offsets 16 and 20. For example, bytes 00 00 07
    /// 80 give ((0*256+0)*256+7)*256+128 = 1920. LoadImage then decodes the bytes into the texture.
    /// </summary>
    public static Texture2D ReadPng(string path)
    {
        byte[] bin = ReadPngFile(path);
        int pos = 16; // 16バイトから開始

        int width = 0;
        for (int i = 0; i < 4; i++)
        {
            width = width * 256 + bin[pos++];
        }

        int height = 0;
        for (int i = 0; i < 4; i++)
        {
            height = height * 256 + bin[pos++];
        }

        Texture2D texture = new Texture2D(width, height);
        texture.LoadImage(bin);

        return texture;
    }

    /// <summary>
    /// Reads the entire file into memory; closing the reader also closes its stream, and a missing
    /// file makes the FileStream constructor throw.
    /// </summary>
    private static byte[] ReadPngFile(string path)
    {
        FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
        BinaryReader bin = new BinaryReader(fileStream);
        byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);

        bin.Close();

        return values;
    }

    /// <summary>
    /// Same decoding as ReadPng, but the caller chooses the initial texture size instead of reading
    /// it from the header.
    /// </summary>
    private static Texture ReadTexture(string path, int width, int height)
    {
        byte[] bin = ReadPngFile(path);

        Texture2D texture = new Texture2D(width, height);
        texture.LoadImage(bin);
        return texture;
    }

    // Use this for initialization
    void Start()
    {
        // Stretches the heatmap canvas to the full screen; it is activated once the image is
        // ready.
        image_canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        heatmap_flag = 0;
        count = 0;
        timer = 0f;
        countstop = 0;
        // Button layout, e.g. at 1920x1080: width 384, height 135, btn_y 135+360 = 495. The three
        // buttons then start at x 192, 768 and 1344, with 192-pixel gaps between them, and cover
        // mouse y 360 to 495.
        btn_width = Screen.width / 5;
        btn_height = Screen.height / 8;
        btn_y = btn_height + Screen.height / 3;
        btn_x_title = Screen.width / 2 - btn_width * 2;
        btn_x_restart = Screen.width / 2 - btn_width / 2;
        btn_x_end = Screen.width / 2 + btn_width;
        // Timestamp to the second, used in the log file name; two runs started in the same second
        // append to one file.
        gamestarttime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        btn_se = GameObject.Find("button_se");
        btn_skin = Resources.Load("Btn_Gui") as GUISkin;
        // Fresh lists at start, so samples from an earlier run do not carry over in the static
        // fields.
        Eyepos_x = new List<float>();
        Eyepos_y = new List<float>();
    }



    //ゲームの終了判定と視線データの取得
    void FixedUpdate()
    {
        //　経過時間とｘ,ｙ座標の取得
        if (countstop == 0)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so timer grows by a constant
            // amount per sample.
            timer += Time.deltaTime;
            GameTime.Add(timer);
            Eyepos_x.Add(Input.mousePosition.x);
            Eyepos_y.Add(Input.mousePosition.y);
            count++;
        }

        // Sampling above still runs in the step where completion is seen, so that step contributes
        // the last sample.
        if (Manager.Complete_flag == 1)
        {
            if (countstop == 0)
            {
                // Freezes the count before CreateHeatMap and EyeLog use it; countstop then stops
                // both the sampling and this block.
                countend = count;
                CreateHeatMap();
                EyeLog();                               //　csvファイルを作る関数
                read_flag = true;
                countstop = 1;
            }
            // Polled every fixed step; resetting the flag to 0 here loads the image once per
            // worker result.
            if (heatmap_flag == 1)
            {
                // Loads test.png from the working directory after the worker has signalled that
                // Calc finished.
                var tex = ReadPng("test.png");
                image_canvas.SetActive(true);
                // The sprite covers the whole texture, with its pivot at the bottom-left corner.
                Sprite newSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                image_canvas.GetComponent<Image>().sprite = newSprite;
                heatmap_flag = 0;
            }
            // Dwell buttons work only when Demo_flag is 0, the same condition OnGUI uses for its
            // drawing.
            if (Manager.Demo_flag == 0)
            {
                //タイトルボタン
                if (btn_x_title <= Input.mousePosition.x)
                {
                    if (btn_x_title + btn_width >= Input.mousePosition.x)
                    {
                        if (btn_y >= Input.mousePosition.y)
                        {
                            if (btn_y - btn_height <= Input.mousePosition.y)
                            {
                                title_flg = true;

                                if (title_timer >= 1)
                                {
                                    title_flg = false;
                                    btn_se.GetComponent<AudioSource>().Play();
                                    Invoke("Title", 0.5f);
                                }
                            }
                        }
                    }
                }

                //restart
                if (btn_x_restart <= Input.mousePosition.x)
                {
                    if (btn_x_restart + btn_width >= Input.mousePosition.x)
                    {
                        if (btn_y >= Input.mousePosition.y)
                        {
                            if (btn_y - btn_height <= Input.mousePosition.y)
                            {
                                restart_flg = true;

                                if (restart_timer >= 1.0f)
                                {
                                    restart_flg = false;
                                    btn_se.GetComponent<AudioSource>().Play();
                                    Invoke("Restart", 0.5f);
                                }
                            }
                        }
                    }
                }

                //exit
                if (btn_x_end <= Input.mousePosition.x)
                {
                    if (btn_x_end + btn_width >= Input.mousePosition.x)
                    {
                        if (btn_y >= Input.mousePosition.y)
                        {
                            if (btn_y - btn_height <= Input.mousePosition.y)
                            {
                                exit_flg = true;

                                if (exit_timer >= 1.0f)
                                {
                                    exit_flg = false;
                                    btn_se.GetComponent<AudioSource>().Play();
                                    Invoke("End", 0.5f);
                                }
                            }
                        }
                    }
                }
                // Leaving a button's rectangle clears its hover flag, and that resets its timer
                // below.
                if (btn_x_title > Input.mousePosition.x || btn_x_title + btn_width < Input.mousePosition.x || btn_y < Input.mousePosition.y || btn_y - btn_height > Input.mousePosition.y)
                {
                    title_flg = false;
                }

                if (btn_x_restart > Input.mousePosition.x || btn_x_restart + btn_width < Input.mousePosition.x || btn_y < Input.mousePosition.y || btn_y - btn_height > Input.mousePosition.y)
                {
                    restart_flg = false;
                }

                if (btn_x_end > Input.mousePosition.x || btn_x_end + btn_width < Input.mousePosition.x || btn_y < Input.mousePosition.y || btn_y - btn_height > Input.mousePosition.y)
                {
                    exit_flg = false;
                }

                // Timers advance after the checks above, so a hover that reaches 1 s triggers on
                // the following step; at a 0.02 s fixed step that is about 50 steps.
                if (restart_flg == true)
                {
                    restart_timer += Time.deltaTime;
                }
                if (title_flg == true)
                {
                    title_timer += Time.deltaTime;
                }
                if (exit_flg == true)
                {
                    exit_timer += Time.deltaTime;
                }
                if (restart_flg == false)
                {
                    restart_timer = 0;
                }
                if (title_flg == false)
                {
                    title_timer = 0;
                }
                if (exit_flg == false)
                {
                    exit_timer = 0;
                }
            }
        }
    }

    public void Restart()
    {

        SceneManager.LoadScene("EasyScene");
    }

    public void Title()
    {

        SceneManager.LoadScene("TitleScene");
    }

    public void End()
    {

        Application.Quit();
    }

    /// <summary>
    /// Once sampling has stopped, draws the recorded path scaled into the layout rectangle. Y is
    /// flipped because GUI coordinates grow downward while mouse coordinates grow upward.
    /// </summary>
    void OnGUI()
    {
        Vector2 oldPoint = new Vector2(0, 0);
        // 視線の描画
        if (read_flag)
        {
            //アスペクト比を合わせるために、現在のアスペクト比からx軸、y軸の係数を計算する
            Rect rct = GUILayoutUtility.GetRect(Screen.width, Screen.height);
            // Scale factors from screen pixels to the rectangle GetRect returned; both are 1 when
            // that rectangle spans the full screen.
            float x = rct.width / Screen.width;
            float y = rct.height / Screen.height;

            if (Manager.Demo_flag == 0)
            {
                for (int i = 0; i < Eyepos_x.Count; i++)
                {
                    if (i >= 1)
                    {
                        // Segment from this sample to the previous one; oldPoint holds the
                        // previous point, so index 0 only seeds it.
                        Drawing.DrawLine(new Vector2(x * Eyepos_x[i], rct.height - y * Eyepos_y[i]), oldPoint, Color.black, 2, true);
                    }
                    oldPoint = new Vector2(x * Eyepos_x[i], rct.height - y * Eyepos_y[i]);
                }
                for (int i = 0; i < Eyepos_x.Count; i++)
                {
                    if (i >= 1)
                    {
                        // Marker centred on each sample from index 1 on; pointRadius / 2 is
                        // integer division, giving 10 for 20.
                        GUI.Label(new Rect(x * Eyepos_x[i] - pointRadius / 2, rct.height - y * Eyepos_y[i] - pointRadius / 2, pointRadius, pointRadius), pointTexture);
                    }
                }
                // Clickable forms of the three dwell buttons at the same spots: the GUI top is
                // Screen.height - btn_y, e.g. 1080 - 495 = 585.
                if (Manager.Complete_flag == 1)
                {
                    if (GUI.Button(new Rect(btn_x_title, Screen.height - btn_y, btn_width, btn_height), "Title[t]", btn_skin.GetStyle("button")))
                    {
                        Title();
                    }
                    if (GUI.Button(new Rect(btn_x_restart, Screen.height - btn_y, btn_width, btn_height), "Restart[r]", btn_skin.GetStyle("button")))
                    {
                        Restart();
                    }
                    if (GUI.Button(new Rect(btn_x_end, Screen.height - btn_y, btn_width, btn_height), "Exit[Esc]", btn_skin.GetStyle("button")))
                    {
                        End();
                    }
                }
            }
        }
    }

    // ゲームシーンの視線座標を作る
    private void EyeLog()
    {
        StreamWriter sw;
        FileInfo fi;
        // Appends to a file under the relative log folder; AppendText creates the file if it does
        // not exist.
        fi = new FileInfo("log/EyeMoT3D_Game_00_" + gamestarttime + ".csv");
        sw = fi.AppendText();
        // Header holds screen width, screen height, sample count and the same 30 that was passed
        // to Calc. datacount equals countend here, since both are taken after sampling has
        // stopped.
        sw.WriteLine(resolution[0].ToString() + "," + resolution[1].ToString() + "," + datacount.ToString() + "," + "30");
        // One row a sample, as many as the count in the header.
        for (int i = 0; i < countend; i++)
        {
            // Each row is the time with three decimals, then x and y in float's default
            // formatting.
            sw.Write(GameTime[i].ToString("f3"));
            sw.Write(",");
            sw.Write(Eyepos_x[i]);
            sw.Write(",");
            sw.Write(Eyepos_y[i]);
            sw.WriteLine(string.Empty);
        }
        sw.Flush();
        sw.Close();
    }
}
