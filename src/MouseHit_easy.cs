/*
 * Easy-grid version of the block-clearing logic. It builds a 9 by 5 grid of widely spaced pieces,
 * and each frame it makes the Cube-tagged piece under the mouse ray fall. Plain pieces count on
 * their first hit and hinged cylinder pieces on their 50th hit frame. When clear_count reaches
 * cube_num, the three walls are released and Manager.Complete_flag is set. Gobj marks the hinged
 * piece under the mouse and is parked at (100, 100, 100) otherwise.
 */
using UnityEngine;

public class MouseHit_easy : MonoBehaviour
{
    int i;
    int j;
    public GameObject original;
    public GameObject original_cyl;
    public int object_num;
    public static GameObject[,] Cubes;
    int[,] Dangle_flag;
    int[,] break_count;
    /// <summary>
    /// Kept as a field here. Each Cube hit replaces it, and it becomes null when nothing tagged is
    /// under the mouse.
    /// </summary>
    GameObject selectedObject;
    public static int clear_count;
    private GameObject[] cubeObjects;
    public static int cube_num;
    public AudioClip SE;
    public GameObject wall1;
    public GameObject wall2;
    public GameObject wall3;
    public GameObject text;
    public GameObject Gobj;

    // Use this for initialization
    void Start()
    {
        clear_count = 0;
        // Creates an empty GameObject in the scene to serve as the starting value.
        selectedObject = new GameObject();
        break_count = new int[100, 100];
        Dangle_flag = new int[100, 100];
        Cubes = new GameObject[100, 100];

        // The grid holds 45 pieces. A roll of 2 among 0 to 11 makes a piece a hinged cylinder.
        for (i = 0; i < 9; i++)
        {
            for (j = 0; j < 5; j++)
            {
                Dangle_flag[i, j] = Random.Range(0, 12);
                if (Dangle_flag[i, j] == 2)
                {
                    Cubes[i, j] = Instantiate(original_cyl);
                    // Column i goes to i*2.1+10.7 and row j to -j*1.8+1.4, so piece (8, 4) lands
                    // at (27.5, -5.8).
                    Cubes[i, j].transform.Translate(i * 2.1f + 10.7f, -j * 1.8f + 1.4f, -0.06f);

                    // All three branches assign the same anchor, (-0.6, 0.4, 0), so every hinged
                    // piece here gets it whatever rnd is.
                    int rnd = Random.Range(0, 3);
                    if (rnd == 0)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(-0.6f, 0.4f, 0);
                    }
                    if (rnd == 1)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(-0.6f, 0.4f, 0);

                    }
                    if (rnd == 2)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(-0.6f, 0.4f, 0);

                    }
                }
                else
                {
                    Cubes[i, j] = Instantiate(original);
                    Cubes[i, j].transform.Translate(i * 2.1f + 10.7f, -j * 1.8f + 1.4f, -0.01f);
                }
            }
        }
        cubeObjects = GameObject.FindGameObjectsWithTag("Cube");
        // The clear target is the Cube-tagged count minus two. For example, 45 grid pieces and no
        // other tagged objects give 43.
        cube_num = cubeObjects.Length - 2;
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown fires once per press.
        if (Input.GetKeyDown(KeyCode.R))
        {
            // clear_count is static, and Start sets it back to 0 whenever this script starts
            // again.
            UnityEngine.SceneManagement.SceneManager.LoadScene("EasyBlockScene");
        }


        Ray ray;
        RaycastHit hit;
        var maxDistance = 1000f;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);


        // Cast every frame, so hovering over a piece acts on it without a click.
        if (Physics.Raycast(ray, out hit, maxDistance)){

            if (hit.collider.gameObject.tag == "Cube")
            {

                selectedObject = hit.collider.gameObject;

                if (selectedObject.name != "Cube_cylin_easy(Clone)")
                {
                    // Gravity is off only before a plain piece's first hit, so each plain piece is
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

                if (selectedObject.name == "Cube_cylin_easy(Clone)")
                {
                    // One increment per hovered frame. Counts 1 to 49 keep the marker on the
                    // piece. At exactly 50 the hinge's break force drops to 0 and the piece is
                    // counted.
                    selectedObject.GetComponent<Cubes_manager>().break_count++;
                    if ( selectedObject.GetComponent<Cubes_manager>().break_count < 50)
                    {
                        Gobj.GetComponent<Rigidbody>().position = selectedObject.GetComponent<Rigidbody>().position;
                    }
                    else
                    {
                        Gobj.GetComponent<Rigidbody>().position = new Vector3(100, 100, 100);
                    }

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
                // Something without the Cube tag was hit, so the marker is parked and the
                // selection cleared.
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
