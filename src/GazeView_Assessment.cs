/*
 * Samples the mouse position every fixed step until Manager.Complete_flag becomes 1, then freezes
 * the samples. Unless Manager.Game_level is "Assessment", it also writes them to a CSV file,
 * starts HeatMap_Calc on a worker thread, shows test.png once the worker flags completion, and
 * draws the path in OnGUI. The three end buttons work in every level, by click or by a one-second
 * dwell, and Restart reloads AssessmentScene. Eyepos_x and Eyepos_y are static and are replaced in
 * Start, and they are separate from GazeView's lists of the same names.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using HeatMap_Calc;

public class GazeView_Assessment : MonoBehaviour
{
    /// <summary>
    /// Elapsed seconds per sample, kept index-aligned with Eyepos_x and Eyepos_y because all three
    /// are appended together.
    /// </summary>
    List<float> GameTime = new List<float>();
    /// <summary>
    /// Mouse x per sample in pixels, with the origin at the bottom-left corner; static, so it
    /// survives until the next Start replaces it.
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
    /// Number of samples at completion; EyeLog writes this many rows.
    /// </summary>
    private int countend;
    /// <summary>
    /// 0 while sampling; 1 after the completion step, which stops sampling and keeps the completion
    /// work from repeating.
    /// </summary>
    private int countstop;
    string gamestarttime;
    private bool restart_flg;
    private bool title_flg;
    private bool exit_flg;
    /// <summary>
    /// Hover time per button in seconds; 1 triggers the button, and leaving the button resets the
    /// timer to 0.
    /// </summary>
    private float restart_timer;
    private float title_timer;
    private float exit_timer;

    GameObject btn_se;
    int btn_width;
    int btn_height;
    /// <summary>
    /// Top of the button row in mouse coordinates (y upward); OnGUI draws the buttons at
    /// Screen.height - btn_y.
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
    /// Raised to 1 by the worker thread after Calc returns and lowered after the image is shown; it
    /// stays 0 in the Assessment level because no worker starts.
    /// </summary>
    int heatmap_flag;
    int i;

    bool read_flag2;

    /// <summary>
    /// Builds an n-by-2 int copy of the samples (fractions truncated) plus the screen size, and
    /// runs Calc on a new thread so frames continue meanwhile. It must run before EyeLog, which
    /// reads the resolution and datacount set here.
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
        // Executes on the worker thread; heatmap_flag is set only after Calc returns, and
        // FixedUpdate notices it on a later step.
        var Calc_Class = new HeatMap_Calc.Calc_Class();
        Calc_Class.Calc(pos_calc, resolution, datacount, 30);
        heatmap_flag = 1;
    }




    /// <summary>
    /// Reads the file and takes width and height from the PNG header's IHDR chunk, big-endian
    /// 4-byte values at offsets 16 and 20. For example, bytes 00 00 04 38 give 4*256 + 56 = 1080.
    /// LoadImage then decodes the bytes.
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
    /// Loads the whole file into a byte array; closing the reader closes the underlying stream, and
    /// a missing file throws from the FileStream constructor.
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
    /// Decodes like ReadPng, but with a caller-given initial size instead of one read from the
    /// header.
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
        // Sizes the heatmap canvas to the full screen before it is shown.
        image_canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        heatmap_flag = 0;
        count = 0;
        timer = 0f;
        countstop = 0;
        // Layout example at 1920x1080: buttons are 384 by 135, btn_y = 495, and the left edges
        // fall at 192, 768 and 1344.
        btn_width = Screen.width / 5;
        btn_height = Screen.height / 8;
        btn_y = btn_height + Screen.height / 3;
        btn_x_title = Screen.width / 2 - btn_width * 2;
        btn_x_restart = Screen.width / 2 - btn_width / 2;
        btn_x_end = Screen.width / 2 + btn_width;
        // Second-resolution timestamp for the log name; runs started in the same second share one
        // file.
        gamestarttime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        btn_se = GameObject.Find("button_se");
        btn_skin = Resources.Load("Btn_Gui") as GUISkin;
        // New empty lists at start so that samples from a previous run are not kept in the static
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
            // Time.deltaTime in FixedUpdate equals the fixed step, so timer rises by a constant
            // amount per sample.
            timer += Time.deltaTime;
            GameTime.Add(timer);
            Eyepos_x.Add(Input.mousePosition.x);
            Eyepos_y.Add(Input.mousePosition.y);
            count++;
        }

        // The sampling block above also runs in the completion step, so that step adds a final
        // sample.
        if (Manager.Complete_flag == 1)
        {
            if (countstop == 0)
            {
                countend = count;
                // In the Assessment level no thread starts and no log is written, so heatmap_flag
                // stays 0 and no image loads; read_flag is still set, but OnGUI does not use it in
                // that level.
                if (Manager.Game_level != "Assessment")
                {
                    CreateHeatMap();
                    EyeLog();                               //　csvファイルを作る関数
                }
                read_flag = true;
                countstop = 1;
            }
            // Checked each fixed step; clearing the flag makes each worker result load test.png
            // once.
            if (heatmap_flag == 1)
            {
                var tex = ReadPng("test.png");
                image_canvas.SetActive(true);
                Sprite newSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                image_canvas.GetComponent<Image>().sprite = newSprite;
                heatmap_flag = 0;
            }
            //titleボタン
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

            // Leaving a button's rectangle clears its flag, and the block below then zeroes its
            // timer.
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

            // Timers grow after the checks above, so the trigger happens on the step after 1 s is
            // reached, about 50 steps at a 0.02 s fixed step.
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

    public void Restart()
    {

        // Reloads AssessmentScene, while Title and End behave as in the other end screen.
        SceneManager.LoadScene("AssessmentScene");
    }

    public void Title()
    {

        SceneManager.LoadScene("TitleScene");
    }

    public void End()
    {
        Application.Quit();
    }

    void OnGUI()
    {
        // 視線の描画
        if (Manager.Game_level != "Assessment")
        {
            // Path drawing is skipped in the Assessment level; otherwise it starts once sampling
            // has stopped.
            Vector2 oldPoint = new Vector2(0, 0);

            if (read_flag)
            {
                //アスペクト比を合わせるために、現在のアスペクト比からx軸、y軸の係数を計算する
                Rect rct = GUILayoutUtility.GetRect(Screen.width, Screen.height);
                // Factors mapping screen pixels into the rectangle returned by GetRect; both are 1
                // for a full-screen rectangle.
                float x = rct.width / Screen.width;
                float y = rct.height / Screen.height;

                for (int i = 0; i < Eyepos_x.Count; i++)
                {
                    if (i >= 1)
                    {
                        // Joins each sample to the one before it, with y flipped from mouse
                        // coordinates (upward) to GUI coordinates (downward); index 0 only seeds
                        // oldPoint.
                        Drawing.DrawLine(new Vector2(x * Eyepos_x[i], rct.height - y * Eyepos_y[i]), oldPoint, Color.black, 2, true);
                    }
                    oldPoint = new Vector2(x * Eyepos_x[i], rct.height - y * Eyepos_y[i]);
                }
                for (int i = 0; i < Eyepos_x.Count; i++)
                {
                    if (i >= 1)
                    {
                        // Marker centred on each sample after the first; pointRadius / 2 is 10 by
                        // integer division.
                        GUI.Label(new Rect(x * Eyepos_x[i] - pointRadius / 2, rct.height - y * Eyepos_y[i] - pointRadius / 2, pointRadius, pointRadius), pointTexture);
                    }
                }
            }
        }

        // Clickable end buttons, drawn whenever the game is complete, at GUI top Screen.height -
        // btn_y, e.g. 1080 - 495 = 585, matching the dwell regions.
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

    // ゲームシーンの視線座標を作る
    private void EyeLog()
    {
        StreamWriter sw;
        FileInfo fi;
        // Appends to a file in the working directory; AppendText creates it when it does not
        // exist.
        fi = new FileInfo("EyeMoT3D_Game_00_" + gamestarttime + ".csv");
        sw = fi.AppendText();
        // Header holds width, height, sample count and the 30 also passed to Calc; datacount
        // equals countend because both are taken after sampling has stopped.
        sw.WriteLine(resolution[0].ToString() + "," + resolution[1].ToString() + "," + datacount.ToString() + "," + "30");
        // One row a sample, as many as the count given in the header.
        for (int i = 0; i < countend; i++)
        {
            // Row format is the time with three decimals, then x and y in float's default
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
