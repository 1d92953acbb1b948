/*
 * Ends a round and then shows how far each balloon's averaged pointer position fell from the
 * balloon. Each frame Update shows the time since set_time, which TargetCreate_assessment resets
 * at every spawn. It ends the round when arraycount reaches 16, when S is pressed, or when Manager
 * reports at least 16 kills with no targets left. Ending explodes the remaining targets, clears
 * bullets, turns the pointer sums in Gc_x and Gc_y into means, sets Manager.Complete_flag,
 * disables both shooters and shows the score and buttons. With the flag set, Update builds one
 * arrow per grid balloon a single time, and OnGUI marks each balloon and its mean pointer point.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class EndScript : MonoBehaviour
{

    /// <summary>
    /// Seconds since set_time while the round runs; public static so TargetCreate_assessment can
    /// read it to pace spawns and zero it at each spawn.
    /// </summary>
    public static float timer;
    /// <summary>
    /// Time.time at which the current interval began; TargetCreate_assessment sets it at each
    /// spawn, so timer measures the age of the current balloon.
    /// </summary>
    public static float set_time;

    //経過時間
    float start_time;


    public Text timertext;
    public Text cleartext;

    public GameObject Shooter;
    public GameObject GeroShooter;

    public GameObject Restart_Button;
    public GameObject Title_Button;
    public GameObject End_Button;

    public GameObject Det;

    public GameObject Arrow;

    /// <summary>
    /// Loop index shared by Update's arrow loop and OnGUI's marker loop.
    /// </summary>
    int i;
    int EndCount;

    GameObject arrow_create;


    private float max;
    /// <summary>
    /// World distance from each arrow's origin to its balloon's mean pointer point, filled when the
    /// arrows are built; under 4 picks blue over red in both the arrows and the GUI markers.
    /// </summary>
    private float[] point_distance;

    /// <summary>
    /// Set once the arrows exist, so they are built in a single frame rather than every frame after
    /// completion.
    /// </summary>
    bool arrow_flag;

    public Texture2D pointTexture;
    public Texture2D pointTexture_red;
    public Texture2D pointTexture_blue;

    private GameObject Arrow1;
    private GameObject Arrow_left;
    private GameObject Arrow_right;



    private float distance;

    void Start()
    {

        timer = 0;
        set_time = Time.time;

        EndCount = Manager.destroy_count;

        arrow_flag = false;

        // Fifteen entries, one per grid position in TargetCreate_assessment.pos_array.
        point_distance = new float[15];

    }

    void Update()
    {
        if (Manager.Complete_flag == 0)
        {
            // Elapsed seconds with one decimal, e.g. 3.456 is shown as "3.5s".
            timer = Time.time - set_time;
            timertext.GetComponent<Text>().text = timer.ToString("N1") + "s";

            //アセスメント専用
            if (TargetCreate_assessment.arraycount == 16)
            {
                // Only reached while Complete_flag is 0, because the enclosing block already
                // requires it; arraycount becomes 16 one interval after the 15th balloon spawns.
                if (Manager.Complete_flag == 0)
                {
                    GameObject[] GameObjectA = GameObject.FindGameObjectsWithTag("Target");
                    foreach (GameObject GameObjectB in GameObjectA)
                    {
                        //GameObjectBから爆発エフェクトのインスタンスを作る
                        GameObject GameObjectC = Instantiate(Det.gameObject, GameObjectB.GetComponent<Transform>().position, Quaternion.identity);

                        //GameObjectB自体とGameObjectBの親要素を破壊する
                        Destroy(GameObjectB.GetComponent<Transform>().root.gameObject);
                        Destroy(GameObjectB);

                        //エフェクトを消す
                        Destroy(GameObjectC.gameObject, 1f);
                    }

                    //フィールド上にあるBulletタグを全て破壊する（置かない方が面白いかも）
                    GameObject[] Bullets = GameObject.FindGameObjectsWithTag("Bullet");
                    foreach (GameObject Bullet in Bullets)
                    {
                        Destroy(Bullet);
                    }

                    // Turns the per-balloon sums into means by dividing by the sample counts, e.g.
                    // a sum of 9000 over 20 samples gives 450 pixels. With arraycount 16 this
                    // bound stops at index 14, matching the 15 slots.
                    for (int i = 0; i < TargetCreate_assessment.arraycount - 1; i++)
                    {
                        if (TargetCreate_assessment.Gc_x != null)
                        {
                            TargetCreate_assessment.Gc_x[i] = TargetCreate_assessment.Gc_x[i] / TargetCreate_assessment.Gc_count[i];
                            TargetCreate_assessment.Gc_y[i] = TargetCreate_assessment.Gc_y[i] / TargetCreate_assessment.Gc_count[i];
                        }
                    }

                }
                timertext.GetComponent<Text>().text = "0.0s";
                Manager.Complete_flag = 1;
                cleartext.enabled = true;
                // The assessment score adds the misses counted in text_killnum to Manager's kills;
                // the other two endings show kills only.
                int sumscore = Manager.destroy_count + text_killnum.miss_destroycount;
                cleartext.text = "Score:" + sumscore;
                // Disables the MouseTgt and MultiShooter components on the two shooter objects,
                // then shows the three end buttons and the cursor.
                Shooter.GetComponent<MouseTgt>().enabled = false;
                GeroShooter.GetComponent<MultiShooter>().enabled = false;
                Restart_Button.SetActive(true);
                Title_Button.SetActive(true);
                End_Button.SetActive(true);

                Cursor.visible = true;
            }


            // Pressing S ends the round early, and the object named Sphere (1) is spared from the
            // explosions. Averaging here covers arraycount entries, i.e. each balloon spawned so
            // far, since the current one sits at index arraycount - 1.
            if (Input.GetKey(KeyCode.S))
            {
                if (Manager.Complete_flag == 0)
                {

                    GameObject[] GameObjectA = GameObject.FindGameObjectsWithTag("Target");
                    foreach (GameObject GameObjectB in GameObjectA)
                    {
                        if (GameObjectB.name != "Sphere (1)")
                        {
                            //GameObjectBから爆発エフェクトのインスタンスを作る
                            GameObject GameObjectC = Instantiate(Det.gameObject, GameObjectB.GetComponent<Transform>().position, Quaternion.identity);

                            //GameObjectB自体とGameObjectBの親要素を破壊する
                            Destroy(GameObjectB.GetComponent<Transform>().root.gameObject);
                            Destroy(GameObjectB);

                            //エフェクトを消す
                            Destroy(GameObjectC.gameObject, 1f);
                        }
                    }

                    //フィールド上にあるBulletタグを全て破壊する（置かない方が面白いかも）
                    GameObject[] Bullets = GameObject.FindGameObjectsWithTag("Bullet");
                    foreach (GameObject Bullet in Bullets)
                    {
                        Destroy(Bullet);
                    }

                    for (int i = 0; i < TargetCreate_assessment.arraycount; i++)
                    {
                        if (TargetCreate_assessment.Gc_x != null)
                        {
                            TargetCreate_assessment.Gc_x[i] = TargetCreate_assessment.Gc_x[i] / TargetCreate_assessment.Gc_count[i];
                            TargetCreate_assessment.Gc_y[i] = TargetCreate_assessment.Gc_y[i] / TargetCreate_assessment.Gc_count[i];
                        }
                    }
                }
                timertext.GetComponent<Text>().text = "0.0s";
                Manager.Complete_flag = 1;
                cleartext.enabled = true;
                cleartext.text = "Score:" + Manager.destroy_count;
                Shooter.GetComponent<MouseTgt>().enabled = false;
                GeroShooter.GetComponent<MultiShooter>().enabled = false;
                Restart_Button.SetActive(true);
                Title_Button.SetActive(true);
                End_Button.SetActive(true);

                Cursor.visible = true;
            }

        }

        // Kill-count ending, checked even after completion. The completion steps below then simply
        // repeat each frame, while the sweep and averaging stay behind the Complete_flag check so
        // the sums are divided only once.
        if (Manager.destroy_count >= 16 && Manager.target_count <= 0)
        {


            if (Manager.Complete_flag == 0)
            {
                GameObject[] GameObjectA = GameObject.FindGameObjectsWithTag("Target");
                foreach (GameObject GameObjectB in GameObjectA)
                {
                    if (GameObjectB.name != "Sphere (1)")
                    {
                        //GameObjectBから爆発エフェクトのインスタンスを作る
                        GameObject GameObjectC = Instantiate(Det.gameObject, GameObjectB.GetComponent<Transform>().position, Quaternion.identity);

                        //GameObjectB自体とGameObjectBの親要素を破壊する
                        Destroy(GameObjectB.GetComponent<Transform>().root.gameObject);
                        Destroy(GameObjectB);

                        //エフェクトを消す
                        Destroy(GameObjectC.gameObject, 1f);
                    }
                }

                //フィールド上にあるBulletタグを全て破壊する（置かない方が面白いかも）
                GameObject[] Bullets = GameObject.FindGameObjectsWithTag("Bullet");
                foreach (GameObject Bullet in Bullets)
                {
                    Destroy(Bullet);
                }

                // Dividing in place means a second pass would divide the means again; the
                // Complete_flag guard above keeps it to one pass.
                for (int i = 0; i < TargetCreate_assessment.arraycount; i++)
                {
                    if (TargetCreate_assessment.Gc_x != null)
                    {
                        TargetCreate_assessment.Gc_x[i] = TargetCreate_assessment.Gc_x[i] / TargetCreate_assessment.Gc_count[i];
                        TargetCreate_assessment.Gc_y[i] = TargetCreate_assessment.Gc_y[i] / TargetCreate_assessment.Gc_count[i];
                    }
                }

            }
            timertext.GetComponent<Text>().text = "0.0s";
            Manager.Complete_flag = 1;
            cleartext.enabled = true;
            cleartext.text = "Score:" + Manager.destroy_count;
            Shooter.GetComponent<MouseTgt>().enabled = false;
            GeroShooter.GetComponent<MultiShooter>().enabled = false;
            Restart_Button.SetActive(true);
            Title_Button.SetActive(true);
            End_Button.SetActive(true);

            Cursor.visible = true;
        }



        // Builds all 15 arrows in the first frame Complete_flag is 1. arrow_flag is set inside the
        // loop but tested only before it, so every iteration still runs.
        if (Manager.Complete_flag == 1 && arrow_flag == false)
        {
            for (i = 0; i < 15; i++)
            {

                // Each Arrow instance needs a shaft child named Arrow and two head children named
                // Arrow (3) and Arrow (4); if a name is missing, Find returns null and reading
                // .gameObject throws.
                arrow_create = Instantiate(Arrow);
                Arrow1 = arrow_create.transform.Find("Arrow").gameObject;
                Arrow_left = arrow_create.transform.Find("Arrow (3)").gameObject;
                Arrow_right = arrow_create.transform.Find("Arrow (4)").gameObject;

                // The origin sits 0.1 left of the balloon's grid position, on the balloons' plane
                // at z 5.46.
                arrow_create.transform.position = new Vector3(TargetCreate_assessment.pos_array[i].x - 0.1f, TargetCreate_assessment.pos_array[i].y, 5.46f);
                // The z argument is depth from the camera: the balloons' plane at z 5.46 lies 5.46
                // minus the camera's z away.
                Vector3 touchPoint = Camera.main.ScreenToWorldPoint(new Vector3(TargetCreate_assessment.Gc_x[i], TargetCreate_assessment.Gc_y[i], 5.46f - Camera.main.transform.position.z));
                // Turns the arrow's forward axis toward the mean pointer point on the same plane.
                arrow_create.transform.LookAt(new Vector3(touchPoint.x, touchPoint.y, 5.46f));


                // Same projection as touchPoint, kept for the distance below.
                Vector3 point_mouse = Camera.main.ScreenToWorldPoint(new Vector3(TargetCreate_assessment.Gc_x[i], TargetCreate_assessment.Gc_y[i], 5.46f - Camera.main.transform.position.z));
                // Planar distance in world units; e.g. origin (-14.1, -7.2) and point (-12.1,
                // -7.2) give 2, which is under 4, so the blue stretched arrow is drawn.
                distance = Mathf.Sqrt((point_mouse.x - arrow_create.transform.position.x) * (point_mouse.x - arrow_create.transform.position.x) + (point_mouse.y - arrow_create.transform.position.y) * (point_mouse.y - arrow_create.transform.position.y));
                point_distance[i] = distance;



                if (distance < 4)
                {
                    // Shifts the shaft by half the origin-to-point offset, then along its local
                    // down by half the head's y scale, then multiplies its y scale by the
                    // distance. Both heads go to the pointer point with the same downward shift,
                    // and all three parts turn blue.
                    Arrow1.transform.position = new Vector3(Arrow1.transform.position.x + (point_mouse.x - arrow_create.transform.position.x) / 2, Arrow1.transform.position.y + (point_mouse.y - arrow_create.transform.position.y) / 2, Arrow1.transform.position.z);
                    Arrow1.transform.Translate(-1 * Vector3.up * Arrow_left.transform.localScale.y / 2);
                    Arrow1.transform.localScale = new Vector3(Arrow1.transform.localScale.x, Arrow1.transform.localScale.y * distance, Arrow1.transform.localScale.z);

                    Arrow_left.transform.position = new Vector3(point_mouse.x, point_mouse.y, Arrow1.transform.position.z);
                    Arrow_right.transform.position = new Vector3(point_mouse.x, point_mouse.y, Arrow1.transform.position.z);
                    Arrow_left.transform.Translate(-1 * Vector3.up * Arrow_left.transform.localScale.y / 2);
                    Arrow_right.transform.Translate(-1 * Vector3.up * Arrow_left.transform.localScale.y / 2);
                    Arrow1.GetComponent<MeshRenderer>().material.color = new Color(0f, 0f, 1.0f);
                    Arrow_right.GetComponent<MeshRenderer>().material.color = new Color(0f, 0f, 1.0f);
                    Arrow_left.GetComponent<MeshRenderer>().material.color = new Color(0f, 0f, 1.0f);
                   


                }
                else
                {
                    // For a distance of 4 or more the arrow has a fixed size instead. The shaft
                    // moves 1.5 along its local up and gets y scale 3, and the heads are placed at
                    // the shaft's local position with y and z doubled, then shifted down by half a
                    // head length. The colours are left as the prefab has them.
                    Arrow1.transform.Translate(1 * Vector3.up * 3 / 2);
                    Arrow1.transform.localScale = new Vector3(Arrow1.transform.localScale.x, 3, Arrow1.transform.localScale.z);
                    Arrow_left.transform.position = new Vector3(Arrow1.transform.localPosition.x, Arrow1.transform.localPosition.y * 2f, 0);
                    Arrow_right.transform.position = new Vector3(Arrow1.transform.localPosition.x, Arrow1.transform.localPosition.y * 2f, 0);
                    Arrow_left.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, Arrow1.transform.localPosition.y + Arrow1.transform.localPosition.y, Arrow1.transform.localPosition.z + Arrow1.transform.localPosition.z);
                    Arrow_right.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, Arrow1.transform.localPosition.y + Arrow1.transform.localPosition.y, Arrow1.transform.localPosition.z + Arrow1.transform.localPosition.z);
                    Arrow_left.transform.Translate(-1 * Vector3.up * Arrow_left.transform.localScale.y / 2);
                    Arrow_right.transform.Translate(-1 * Vector3.up * Arrow_left.transform.localScale.y / 2);
                  
                }

                arrow_flag = true;
            }
        }


    }

    void OnGUI()
    {
        // GUI rectangles count y from the top, so screen y is flipped; e.g. on a 1080-pixel-high
        // screen a point at y 300 gives a label top of 1080 - 300 - 10 = 770, centring the
        // 20-pixel box.
        if (Manager.Complete_flag == 1)
        {

            for (i = 0; i < 15; i++)
            {
                // A blue 20-pixel marker goes on balloons whose mean pointer came within 4 world
                // units, a red one on the rest; the 10-pixel pointTexture marks the mean pointer
                // position, which is already in screen pixels.
                if (point_distance[i] < 4)
                {

                    Vector3 point_target = Camera.main.WorldToScreenPoint(new Vector3(TargetCreate_assessment.pos_array[i].x, TargetCreate_assessment.pos_array[i].y, 5.46f));

                    GUI.Label(new Rect(point_target.x - 10, Screen.height - point_target.y - 10, 20, 20), pointTexture_blue);
                    GUI.Label(new Rect(TargetCreate_assessment.Gc_x[i] - 5, Screen.height - TargetCreate_assessment.Gc_y[i] - 5, 10, 10), pointTexture);
                }
                else
                {
                    Vector3 point_target = Camera.main.WorldToScreenPoint(new Vector3(TargetCreate_assessment.pos_array[i].x, TargetCreate_assessment.pos_array[i].y, 5.46f));

                    GUI.Label(new Rect(point_target.x - 10, Screen.height - point_target.y - 10, 20, 20), pointTexture_red);
                    GUI.Label(new Rect(TargetCreate_assessment.Gc_x[i] - 5, Screen.height - TargetCreate_assessment.Gc_y[i] - 5, 10, 10), pointTexture);
                }
            }
        }
    }
}
/// <summary>
/// Array extension that TargetCreate_assessment uses to randomise the order of grid positions.
/// </summary>
public static class MyExtentions
{
    /// <summary>
    /// Returns a shuffled copy and leaves the input untouched, using a Fisher–Yates pass from the
    /// end: slot i-1 swaps with a random index from 0 to i-1. For length 3, slot 2 swaps with any
    /// of 0..2, then slot 1 with 0 or 1, and the loop stops at i = 1. Arrays of length 0 or 1 come
    /// back as plain copies, and a null array throws on Length.
    /// </summary>
    public static T[] Shuffle<T>(this T[] array)
    {
        int length = array.Length;
        T[] shuffle = new T[length];

        Array.Copy(array, shuffle, length);

        System.Random r = new System.Random();

        for (int i = length; 1 < i; i--)
        {
            int j = r.Next(i);

            T temp = shuffle[j];
            shuffle[j] = shuffle[i - 1];
            shuffle[i - 1] = temp;
        }

        return shuffle;
    }
}
