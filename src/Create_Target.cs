/*
 * Spawns targets around the edge of the play area after a five-second delay, with at most one per
 * physics step. Start seeds the shared Manager.target_count from the scene's tagged targets.
 * FixedUpdate then picks a prefab, with more variety at higher levels, and draws a random point.
 * It throws the point away if it lies in the central region; otherwise it places the prefab there
 * with a random material and adds 2 to the count. Misses counted in ball_F take 2 back off, so
 * spawning resumes once the count falls to the cap again.
 */
using UnityEngine;

public class Create_Target : MonoBehaviour
{

    //生成するオブジェクト
    public GameObject target_original_red;
    public GameObject target_original_blue;
    public GameObject target_original_green;
    /// <summary>
    /// Most recently spawned instance; it is only read within the step that creates it.
    /// </summary>
    private GameObject target_create;
    private float timer;            //経過時間測定用

    private float start_time;

    private int rand;

    /// <summary>
    /// Drawn separately from the prefab choice, so any of the three prefabs can wear any of the
    /// three materials.
    /// </summary>
    private int rand_color;
    public Material red;
    public Material green;
    public Material blue;

    private float posX_rand;    //生成座標用、x軸
    private float posY_rand;    //生成座標用、y軸
    private float posz_rand;    //生成座標用、z軸



    // Start is called before the first frame update
    void Start()
    {
        start_time = Time.time;
        if(Manager.Game_level == "Easy"){
            GameObject[] gameObject = new GameObject[7];
            // FindGameObjectsWithTag returns its own array, so the one allocated above is replaced
            // and only the Length is used.
            gameObject = GameObject.FindGameObjectsWithTag("Target");
            // Half the tagged objects, rounded down, so 7 found give 3. Each spawn below adds 2
            // and each miss in ball_F takes 2 off, keeping the same units.
            Manager.target_count = gameObject.Length / 2;
        }else{
            GameObject[] gameObject = new GameObject[20];
            gameObject = GameObject.FindGameObjectsWithTag("Target");
            Manager.target_count = gameObject.Length / 2;
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        //時間測定
        timer = Time.time - start_time;
        // Nothing spawns until 5 seconds after Start. Time.time runs from application start and is
        // not reset by scene loads, so the scene's start time is taken off.
        if (timer <= 5.0f){
            return;
        } else { //生成開始

            // Range's integer maximum is exclusive, so Easy yields only 0 (red original), Normal 0
            // or 1, and Hard 0, 1 or 2. Any other level string keeps the previous value, which is
            // 0 at first.
            if(Manager.Game_level == "Easy"){
                rand = Random.Range(0,1);
            }else if(Manager.Game_level == "Normal"){
                rand = Random.Range(0,2);
            }else if(Manager.Game_level == "Hard"){
                rand = Random.Range(0,3);
            }
            if(Manager.Game_level == "Easy"){
                // Easy spawns while the count is 10 or less: starting from 4, the steps at 4, 6, 8
                // and 10 each spawn once, stopping at 12 unless misses lower it.
                if(Manager.target_count <= 10){
                    //オブジェクトが生成されるｘ、ｙ座標をランダム値に代入
                    posX_rand = Random.Range(-19f, 19f);
                    posY_rand = Random.Range(-13.0f, 11.0f);

                    // Only points outside the inner rectangle (|x| ≤ 18 and -12 ≤ y ≤ 9.5) are
                    // kept, so targets land in a border band. The outer area is 38 by 24 = 912 and
                    // the inner one 36 by 21.5 = 774, so about 15% of steps spawn; a rejected step
                    // simply waits for the next one.
                    if(posX_rand <= 18f && posX_rand >= -18f && posY_rand >= -12.0f && posY_rand <= 9.5f){
                        return;
                    }

                    rand_color = Random.Range(0,3);

                    //オブジェクトを生成
                    if(rand == 0){
                        target_create = Instantiate(target_original_red);
                        // Break time follows the prefab: 0.5, 1.0 and 1.5 for the red, blue and
                        // green originals.
                        target_create.GetComponent<Target_Manager>().target_BreakTime = 0.5f;
                        target_create.transform.position = new Vector3 (posX_rand, posY_rand,5.46f);
                        if(rand_color == 0){
                            // GetComponentInChildren searches this object before its children, so
                            // the first MeshRenderer found receives the material.
                            target_create.GetComponentInChildren<MeshRenderer>().material = red;
                        }
                        if(rand_color == 1){
                            target_create.GetComponentInChildren<MeshRenderer>().material = blue;
                        }
                        if(rand_color == 2){
                            target_create.GetComponentInChildren<MeshRenderer>().material = green;
                        }

                        // Counted only after a successful instantiation, so a rejected point never
                        // changes the count.
                        Manager.target_count += 2;
                    }
                    if(rand == 1){
                        target_create = Instantiate(target_original_blue);
                        target_create.GetComponent<Target_Manager>().target_BreakTime = 1.0f;
                        target_create.transform.position = new Vector3 (posX_rand, posY_rand,5.46f);
                        if(rand_color == 0){
                            target_create.GetComponentInChildren<MeshRenderer>().material = red;
                        }
                        if(rand_color == 1){
                            target_create.GetComponentInChildren<MeshRenderer>().material = blue;
                        }
                        if(rand_color == 2){
                            target_create.GetComponentInChildren<MeshRenderer>().material = green;
                        }

                        Manager.target_count += 2;
                    }
                    if(rand == 2){
                        target_create = Instantiate(target_original_green);
                        target_create.GetComponent<Target_Manager>().target_BreakTime = 1.5f;
                        target_create.transform.position = new Vector3 (posX_rand, posY_rand,5.46f);
                        if(rand_color == 0){
                            target_create.GetComponentInChildren<MeshRenderer>().material = red;
                        }
                        if(rand_color == 1){
                            target_create.GetComponentInChildren<MeshRenderer>().material = blue;
                        }
                        if(rand_color == 2){
                            target_create.GetComponentInChildren<MeshRenderer>().material = green;
                        }

                        Manager.target_count += 2;
                    }
                }
            }else{
                // Normal and Hard share a higher cap of 18.
                if(Manager.target_count <= 18){
                    
                    // Drawn again here with the same per-level ranges, replacing the value picked
                    // above.
                    if(Manager.Game_level == "Easy"){
                        rand = Random.Range(0,1);
                    }else if(Manager.Game_level == "Normal"){
                        rand = Random.Range(0,2);
                    }else if(Manager.Game_level == "Hard"){
                        rand = Random.Range(0,3);
                    }
                    //オブジェクトが生成されるｘ、ｙ座標をランダム値に代入
                    posX_rand = Random.Range(-20f, 20f);
                    posY_rand = Random.Range(-5.0f, 10.0f);
                    posz_rand = Random.Range(-2.0f, 7.0f);

                    // Since y is never below -5, only points with |x| > 18 or y > 9.5 pass. The
                    // outer area is 40 by 15 = 600 against an inner 36 by 14.5 = 522, so about 13%
                    // of steps spawn.
                    if(posX_rand <= 18f && posX_rand >= -18f && posY_rand >= -5.0f && posY_rand <= 9.5f){
                        return;
                    }

                    rand_color = Random.Range(0,3);

                    //オブジェクトを生成
                    if(rand == 0){
                        target_create = Instantiate(target_original_red);
                        target_create.GetComponent<Target_Manager>().target_BreakTime = 0.5f;
                        // Only this prefab takes the random depth from -2 to 7; the blue and green
                        // originals below stay at z 5.46.
                        target_create.transform.position = new Vector3 (posX_rand, posY_rand,posz_rand);
                        if(rand_color == 0){
                            target_create.GetComponentInChildren<MeshRenderer>().material = red;
                        }
                        if(rand_color == 1){
                            target_create.GetComponentInChildren<MeshRenderer>().material = blue;
                        }
                        if(rand_color == 2){
                            target_create.GetComponentInChildren<MeshRenderer>().material = green;
                        }

                        Manager.target_count += 2;
                    }
                    if(rand == 1){
                        target_create = Instantiate(target_original_blue);
                        target_create.GetComponent<Target_Manager>().target_BreakTime = 1f;
                        target_create.transform.position = new Vector3 (posX_rand, posY_rand,5.46f);
                        if(rand_color == 0){
                            target_create.GetComponentInChildren<MeshRenderer>().material = red;
                        }
                        if(rand_color == 1){
                            target_create.GetComponentInChildren<MeshRenderer>().material = blue;
                        }
                        if(rand_color == 2){
                            target_create.GetComponentInChildren<MeshRenderer>().material = green;
                        }

                        Manager.target_count += 2;
                    }
                    if(rand == 2){
                        target_create = Instantiate(target_original_green);
                        target_create.GetComponent<Target_Manager>().target_BreakTime = 1.5f;
                        target_create.transform.position = new Vector3 (posX_rand, posY_rand,5.46f);
                        if(rand_color == 0){
                            target_create.GetComponentInChildren<MeshRenderer>().material = red;
                        }
                        if(rand_color == 1){
                            target_create.GetComponentInChildren<MeshRenderer>().material = blue;
                        }
                        if(rand_color == 2){
                            target_create.GetComponentInChildren<MeshRenderer>().material = green;
                        }

                        Manager.target_count += 2;
                    }
                }
            }
        }
    }
}
