/*
 * Builds a grid of blocks that are cleared by pointing at them. Each frame a ray from the mouse
 * position finds the first collider, and a Cube-tagged hit becomes a dynamic rigidbody with
 * gravity so it falls. Plain blocks count toward clear_count on their first hit, and hinged
 * cylinder pieces count only after 50 hit frames. When clear_count reaches cube_num, three walls
 * are released and Manager.Complete_flag is set. Gobj is a marker that follows the hinged piece
 * being worn down and is parked at (100, 100, 100) otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseHit : MonoBehaviour
{
    int i;
    int j;
    public GameObject Gobj;
    public GameObject original;
    public GameObject original_cyl;
    public int object_num;
    /// <summary>
    /// Static so other scripts can reach the grid. Only indices 0 to 16 by 0 to 7 are filled.
    /// </summary>
    public static GameObject[,] Cubes;
    int[,] Dangle_flag;
    int[,] break_count;
    public static int clear_count;
    private GameObject[] cubeObjects;
    public static int cube_num;
    public GameObject Det;
    public AudioClip SE;
    public GameObject wall1;
    public GameObject wall2;
    public GameObject wall3;
    public GameObject text;

    // Use this for initialization
    void Start()
    {
        clear_count = 0;

        break_count = new int[100, 100];
        Dangle_flag = new int[100, 100];
        Cubes = new GameObject[100, 100];

        // The grid is 17 columns by 8 rows, 136 pieces. Random.Range(0, 12) yields 0 to 11, so a
        // roll of 2 makes a hinged cylinder about one time in twelve.
        for (i = 0; i < 17; i++)
        {
            for (j = 0; j < 8; j++)
            {
                Dangle_flag[i, j] = Random.Range(0, 12);
                if (Dangle_flag[i, j] == 2)
                {
                    Cubes[i, j] = Instantiate(original_cyl);
                    // Moves the new piece from the prefab's placement by (i*1.1+10.2, -j*1.2+1.6),
                    // so piece (16, 7) gets (27.8, -6.8). Cylinders sit 0.05 nearer on z.
                    Cubes[i, j].transform.Translate(i * 1.1f + 10.2f, -j * 1.2f + 1.6f, -0.05f);

                    // Each cylinder gets one of three hinge anchors at random.
                    int rnd = Random.Range(0, 3);
                    if (rnd == 0)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(-0.3f, 0.1f, 0);
                    }
                    if (rnd == 1)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(-0.1f, 0.2f, 0);

                    }
                    if (rnd == 2)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(0.3f, -0.1f, 0);

                    }
                }
                else
                {
                    Cubes[i, j] = Instantiate(original);
                    Cubes[i, j].transform.Translate(i * 1.1f + 10.2f, -j *1.2f + 1.6f, 0.0f);
                }

            }
        }

        // Counts every Cube-tagged object present after the grid is built, not only the 136 made
        // here. cube_num is that count minus one, and it is the clear target.
        cubeObjects = GameObject.FindGameObjectsWithTag("Cube");
        cube_num = cubeObjects.Length - 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("MainScene");
        }



        Ray ray;
        RaycastHit hit;
        var maxDistance = 1000f;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        GameObject selectedObject;

        // The ray is cast every frame whether or not a button is pressed, so hovering over a block
        // is enough to act on it.
        if (Physics.Raycast(ray, out hit, maxDistance))
        {

            if (hit.collider.gameObject.tag == "Cube"){

                selectedObject = hit.collider.gameObject;

                // This check comes before gravity is turned on below, so exp_count grows only on
                // frames after the block's first hit.
                if (hit.rigidbody.useGravity)
                {
                    selectedObject.GetComponent<Cubes_manager>().exp_count++;
                }

                if (selectedObject.name != "Cube_cylin(Clone)")
                {
                    // A plain block has gravity off only until its first hit, so each one is
                    // counted once.
                    if (hit.rigidbody.useGravity == false)
                    {
                        clear_count++;
                        gameObject.GetComponent<AudioSource>().PlayOneShot(SE);
                        if (clear_count == cube_num)
                        {
                            wall1.GetComponent<Rigidbody>().useGravity = true;
                            wall1.GetComponent<Rigidbody>().isKinematic = false;
                            wall2.GetComponent<Rigidbody>().useGravity = true;
                            wall2.GetComponent<Rigidbody>().isKinematic = false;
                            wall3.GetComponent<Rigidbody>().useGravity = true;
                            wall3.GetComponent<Rigidbody>().isKinematic = false;
                            Manager.Complete_flag = 1;
                        }
                    }
                }

                hit.rigidbody.useGravity = true;
                hit.rigidbody.isKinematic = false;

                if (selectedObject.name == "Cube_cylin(Clone)")
                {
                    // break_count rises once for each frame the cylinder is under the mouse. On
                    // counts 1 to 49 the marker sits on the cylinder, and from 50 on it is parked
                    // away.
                    selectedObject.GetComponent<Cubes_manager>().break_count++;
                    if (selectedObject.GetComponent<Cubes_manager>().break_count < 50)
                    {
                        Gobj.GetComponent<Rigidbody>().position = selectedObject.GetComponent<Rigidbody>().position;
                    }
                    else
                    {
                        Gobj.GetComponent<Rigidbody>().position = new Vector3(100, 100, 100);
                    }

                    // On exactly the 50th hit frame the hinge's break force becomes 0, so the
                    // joint gives way under the load. The equality test counts the piece only
                    // once.
                    if (selectedObject.GetComponent<Cubes_manager>().break_count == 50)
                    {
                        selectedObject.GetComponent<HingeJoint>().breakForce = 0;
                        clear_count++;
                        gameObject.GetComponent<AudioSource>().PlayOneShot(SE);
                        if (clear_count == cube_num)
                        {
                            wall1.GetComponent<Rigidbody>().useGravity = true;
                            wall1.GetComponent<Rigidbody>().isKinematic = false;
                            wall2.GetComponent<Rigidbody>().useGravity = true;
                            wall2.GetComponent<Rigidbody>().isKinematic = false;
                            wall3.GetComponent<Rigidbody>().useGravity = true;
                            wall3.GetComponent<Rigidbody>().isKinematic = false;
                            Manager.Complete_flag = 1;
                        }
                    }
                }
            }
            else
            {
                Gobj.GetComponent<Rigidbody>().position = new Vector3(100, 100, 100);
                selectedObject = null;
            }
        }
        else
        {
            Gobj.GetComponent<Rigidbody>().position = new Vector3(100, 100, 100);
            selectedObject = null;
        }
    }
}
