/*
 * Places the balloon targets and records where the player points while each one is up. Start lays
 * out a shuffled 5 by 3 grid in pos_array, and in SimpleAssessment mode spawns all fifteen at
 * once. In Assessment mode FixedUpdate spawns one balloon at a time, paced by EndScript.timer,
 * which it also resets. Each spawn opens a new CSV file, and after the first second each physics
 * step logs the pointer, adds it to the Gc sums and adds its world distance to the balloon's
 * Target_Manager. A balloon still up when its five seconds end is exploded before the next spawn;
 * EndScript later averages the sums and ends the round at arraycount 16.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TargetCreate_assessment : MonoBehaviour
{

    //クリア判定
    public Material balloon_ClearMaterial;

    /// <summary>
    /// Writer for the current balloon's CSV, shared statically; each spawn closes the previous
    /// writer before opening the next.
    /// </summary>
    public static StreamWriter sw;
    public static FileInfo fi;

    /// <summary>
    /// Per-balloon sums of pointer screen coordinates, indexed by spawn order, with Gc_count
    /// holding the number of samples; EndScript divides them into means after the round.
    /// </summary>
    public static float[] Gc_x;
    public static float[] Gc_y;
    public static int[] Gc_count;

    public GameObject target_original_red;
    public GameObject target_original_blue;
    public GameObject target_original_green;

    GameObject target_create;

    /// <summary>
    /// Seconds after a spawn before pointer sampling starts.
    /// </summary>
    private float intervalTime = 1.0f;

    public static float sizedown;



    private float timer;
    //経過時間
    private float start_time;

    int rand;
    int rand_color;

    public Material red;
    public Material green;
    public Material blue;

    /// <summary>
    /// Grid positions in spawn order after shuffling, shared with EndScript for drawing the result.
    /// </summary>
    public static Vector2[] pos_array;

    DateTime dateNow;

    //x座標を格納する変数
    private float posX_rand;
    //y座標を格納する変数
    private float posY_rand;

    /// <summary>
    /// Balloons spawned so far, so the current one's index is arraycount - 1; EndScript treats 16
    /// as the end.
    /// </summary>
    public static int arraycount;

    //generate時間
    int limit;

    public GameObject Det;

    /// <summary>
    /// Step counter for the spawn pulse animation, reset with each pulse.
    /// </summary>
    public static int startcount;

    /// <summary>
    /// Set at each spawn and cleared when a vanished balloon is handled, so that handling runs once
    /// per balloon.
    /// </summary>
    bool flag;



    void OnApplicationQuit()
    {
        // Closes the open CSV on quit during an Assessment, but only while fewer than 15 balloons
        // have been spawned.
        if (Manager.Game_level == "Assessment" && arraycount < 15)
        {
            if (sw != null)
            {
                sw.Close();
            }
        }

    }

    // Use this for initialization
    void Start()
    {

        flag = false;

        sizedown = 1.0f;

        Gc_x = new float[15];
        Gc_y = new float[15];
        Gc_count = new int[15];

        dateNow = DateTime.Now;

        GameObject[] targets = new GameObject[7];
        targets = GameObject.FindGameObjectsWithTag("Target");
        // Starts target_count at half the Target-tagged objects already in the scene, using
        // integer division, so 7 found gives 3. Each spawn adds 2 and each explosion here
        // subtracts 2.
        Manager.target_count = targets.Length/2;


        pos_array = new Vector2[15];

        // Fills a 5 by 3 grid at index x + 5y: x runs -14, -7.12, -0.24, 6.64, 13.52 (steps of
        // 6.88) and y runs -7.2, -0.6, 6.0 (steps of 6.6).
        for (int x = 0; x <= 4; x++)
        {

            for (int y = 0; y <= 2; y++)
            {
                pos_array[x + (y * 5)].x = -14 + (x * 4.0f * 1.72f);
                pos_array[x + (y * 5)].y = -7.2f + (y * 4.0f * 1.65f);
            }
        }

       
        arraycount = 0;

        // Shuffle returns a new array, so the assignment is needed; the spawn order becomes random
        // while the positions stay the same.
        pos_array = pos_array.Shuffle();



        //generate時間
        limit = 2;


        // SimpleAssessment spawns the whole unshuffled grid at once. Each balloon breaks after 0.5
        // s and gets one of the three materials at random; Range(0, 3) returns 0, 1 or 2 because
        // the int upper bound is exclusive.
        if (Manager.Game_level == "SimpleAssessment")
        {
            for (int x = 0; x <= 4; x++)
            {

                for (int y = 0; y <= 2; y++)
                {
                    posX_rand = -14 + (x * 4.0f*1.72f);
                    posY_rand = -7.2f + (y * 4.0f*1.65f);
                    rand_color = UnityEngine.Random.Range(0, 3);
                    target_create = Instantiate(target_original_red);
                    target_create.GetComponent<Target_Manager>().target_BreakTime = 0.5f;

                    target_create.transform.position = new Vector3(posX_rand, posY_rand, 5.46f);


                    if (rand_color == 0)
                    {
                        target_create.GetComponentInChildren<MeshRenderer>().material = red;
                    }
                    if (rand_color == 1)
                    {
                        target_create.GetComponentInChildren<MeshRenderer>().material = blue;
                    }
                    if (rand_color == 2)
                    {
                        target_create.GetComponentInChildren<MeshRenderer>().material = green;
                    }

                    Manager.target_count = Manager.target_count + 2;

                }
            }
        }
        
    }



    void FixedUpdate()
    {
        // Debug mode shows the clear balloon material at quarter opacity, otherwise it is fully
        // transparent; this is reapplied every physics step.
        if (Manager.debug_mode == true)
        {

            balloon_ClearMaterial.color = new Color(balloon_ClearMaterial.color.r, balloon_ClearMaterial.color.g, balloon_ClearMaterial.color.b, 0.25f);

        }

        else
        {
            balloon_ClearMaterial.color = new Color(balloon_ClearMaterial.color.r, balloon_ClearMaterial.color.g, balloon_ClearMaterial.color.b, 0.0f);

        }

        // Nothing spawns or pulses once the round is complete.
        if (Manager.Game_level == "Assessment" && Manager.Complete_flag == 0)
        {
            // Spawn step, reached once the current balloon's age hits limit; until then the branch
            // below animates and samples.
            if (EndScript.timer >= limit)
            {

                // After the 15th balloon's interval, arraycount goes to 16, which EndScript treats
                // as the end. That last balloon is left for EndScript's sweep; its file is closed.
                if (arraycount >= 15)
                {
                    arraycount++;
                    sw.Close();
                }
                else
                {


                    // The previous balloon lasted its whole interval, so it is exploded and
                    // counted as destroyed here. At arraycount 0 there is no previous balloon.
                    if (arraycount >= 1 && arraycount < 15 && target_create != null)
                    {
                        //GameObjectBから爆発エフェクトのインスタンスを作る
                        GameObject GameObjectC = Instantiate(Det.gameObject, target_create.GetComponent<Transform>().position, Quaternion.identity);

                        //震え開始を合図
                        SerialManage.Write("9");
                        // Restarts the pulse, which then plays on the balloon spawned below.
                        start_flag = true;
                        startcount = 0;

                        //GameObjectB自体とGameObjectBの親要素を破壊する
                        Destroy(target_create.GetComponent<Transform>().root.gameObject);
                        Destroy(target_create);
                        Manager.destroy_count++;
                        Manager.target_count= Manager.target_count - 2;
                        //エフェクトを消す
                        Destroy(GameObjectC.gameObject, 1f);
                    }

                    if (sw != null)
                    {
                        sw.Close();
                    }
                    // The file name is the start time's hour, minute and second without padding,
                    // plus the index; e.g. a start at 14:05:09 puts balloon 0 in 1459array0.csv.
                    // AppendText adds to an existing file of that name, and AutoFlush writes each
                    // line at once.
                    fi = new FileInfo(dateNow.Hour.ToString() + dateNow.Minute.ToString() + dateNow.Second.ToString() + "array" + arraycount.ToString() + ".csv");
                    sw = fi.AppendText();
                    sw.AutoFlush = true;


                    posX_rand = pos_array[arraycount].x;
                    posY_rand = pos_array[arraycount].y;
                    //   初期位置保存
                    sw.WriteLine(posX_rand + "," + posY_rand);

                    rand_color = UnityEngine.Random.Range(0, 3);
                    target_create = Instantiate(target_original_red);
                    // Assessment balloons break after 1.5 s and start at scale 0.4; the pulse then
                    // grows them.
                    target_create.GetComponent<Target_Manager>().target_BreakTime = 1.5f;
                    target_create.transform.root.transform.Find("balloon main").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                    target_create.transform.position = new Vector3(posX_rand, posY_rand, 5.46f);


                    if (rand_color == 0)
                    {
                        target_create.GetComponentInChildren<MeshRenderer>().material = red;
                    }
                    if (rand_color == 1)
                    {
                        target_create.GetComponentInChildren<MeshRenderer>().material = blue;
                    }
                    if (rand_color == 2)
                    {
                        target_create.GetComponentInChildren<MeshRenderer>().material = green;
                    }

                    Manager.target_count = Manager.target_count + 2;


                    //経過時間
                    EndScript.timer = 0;
                    // Resetting set_time restarts EndScript's timer, so each balloon gets limit
                    // seconds counted from its own spawn.
                    EndScript.set_time = Time.time;


                    // Incremented after the spawn, so the sampling below writes to index
                    // arraycount - 1, the balloon just placed.
                    arraycount++;
                    limit = 5;
                    flag = true;
                }

            }
            //最初生成以外       
            else if (target_create != null)
            {

                // The pulse takes 11 steps of +0.03 while startcount runs 0 to 10, then 2 steps of
                // -0.03 until startcount passes 12. A balloon starting at 0.4 therefore grows to
                // 0.73 and settles at 0.67.
                if (start_flag == true)
                {
                    if (startcount <= 10)
                    {
                        target_create.transform.root.transform.Find("balloon main").transform.localScale = new Vector3(target_create.transform.root.transform.Find("balloon main").transform.localScale.x + 0.03f, target_create.transform.root.transform.Find("balloon main").transform.localScale.y + 0.03f, target_create.transform.root.transform.Find("balloon main").transform.localScale.z + 0.03f);
                        startcount++;
                    }
                    else
                    {
                        target_create.transform.root.transform.Find("balloon main").transform.localScale = new Vector3(target_create.transform.root.transform.Find("balloon main").transform.localScale.x - 0.03f, target_create.transform.root.transform.Find("balloon main").transform.localScale.y - 0.03f, target_create.transform.root.transform.Find("balloon main").transform.localScale.z - 0.03f);
                        startcount++;
                        if (startcount > 12)
                        {
                            start_flag = false;
                            startcount = 0;
                        }
                    }

                }

                // From one second after spawn until the spawn step, each physics step appends the
                // pointer to the CSV and adds it to the sums; at a 0.02 s step that is about 200
                // samples over the 4 seconds.
                if (EndScript.timer >= intervalTime )
                {

                    sw.WriteLine(Input.mousePosition.x + "," + Input.mousePosition.y);
                    Gc_x[arraycount-1] += Input.mousePosition.x;
                    Gc_y[arraycount-1] += Input.mousePosition.y;
                    Gc_count[arraycount-1] +=1;
                    // The pointer projected onto the balloons' plane, in world units like posX_rand
                    // and posY_rand.
                    Vector3 aim = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5.46f - Camera.main.transform.position.z));
                    // Adds the world distance from the spawn point to the pointer; e.g. spawn
                    // (-0.24, -0.6) and pointer (0.76, -0.6) add 1.
                    target_create.GetComponent<Target_Manager>().distance_sum += Mathf.Sqrt((posX_rand - aim.x) * (posX_rand - aim.x) + (posY_rand - aim.y) * (posY_rand - aim.y));
                    target_create.GetComponent<Target_Manager>().distance_count += 1;


                }

            }

            else
            { 
                // Reached when the balloon is gone before its time, since Unity's == treats a
                // destroyed object as null. Once per balloon, timer is set straight to limit so
                // the next step spawns again; set_time 0 makes EndScript's recomputed timer equal
                // Time.time.
                if (flag == true)
                {
                    limit = 5;
                    EndScript.timer = limit;
                    EndScript.set_time = 0;
                    start_flag = true;
                    flag = false;
                }

                if (EndScript.set_time >= limit && flag != true)
                {
                }


            }
            
        }
    }



    /// <summary>
    /// Starts true so the first balloon pulses as well; cleared when each pulse finishes.
    /// </summary>
    public static bool start_flag = true;


}
