/*
 * Hard-grid version of the block-clearing logic. It builds a 24 by 15 grid of closely spaced
 * pieces, and each frame it makes the Cube-tagged piece under the mouse ray fall. Plain pieces
 * count once on their first hit, and hinged cylinder pieces are released and counted on their 30th
 * hit frame. Reaching cube_num releases the three walls and sets Manager.Complete_flag. Gobj marks
 * the hinged piece under the mouse.
 */
using UnityEngine;

public class MouseHit_Hard : MonoBehaviour
{
    int i;
    int j;
    public GameObject original;
    public GameObject original_cyl;
    public int object_num;
    public static GameObject[,] Cubes;
    int[,] Dangle_flag;
    int[,] break_count;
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
        // Reset here too, because a static field outlives scene reloads.
        clear_count = 0;

        break_count = new int[100, 100];
        Dangle_flag = new int[100, 100];
        Cubes = new GameObject[100, 100];

        // The grid is 24 by 15, 360 pieces. A roll of 2 among 0 to 11 makes a piece a hinged
        // cylinder.
        for (i = 0; i < 24; i++)
        {
            for (j = 0; j < 15; j++)
            {
                Dangle_flag[i, j] = Random.Range(0, 12);
                if (Dangle_flag[i, j] == 2)
                {
                    Cubes[i, j] = Instantiate(original_cyl);
                    // Column i is offset i*0.8+10.0 and row j is offset -j*0.6+1.4, so the last
                    // piece, (23, 14), sits at (28.4, -7.0). Cylinders get z -0.05 and plain
                    // pieces get -0.01.
                    Cubes[i, j].transform.Translate(i * 0.8f+10.0f, -j * 0.6f + 1.4f, -0.05f );

                    // Picks one of three hinge anchors for the cylinder.
                    int rnd = Random.Range(0, 3);
                    if (rnd == 0)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(-0.3f, 0.1f,0);
                    }
                    if (rnd == 1)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(-0.1f, 0.2f,0);

                    }
                    if (rnd == 2)
                    {
                        Cubes[i, j].GetComponent<HingeJoint>().anchor = new Vector3(0.3f, -0.1f,0);

                    }
                }
                else
                {
                    Cubes[i, j] = Instantiate(original);
                    Cubes[i, j].transform.Translate(i * 0.8f+10.0f, -j * 0.6f +1.4f, -0.01f);
                }
            }
        }
        cubeObjects = GameObject.FindGameObjectsWithTag("Cube");
        // The clear target is every Cube-tagged object found, which includes any scene objects
        // besides the 360 made here.
        cube_num = cubeObjects.Length;
    }

    // Update is called once per frame
    void Update()
    {
        // Resets clear_count before reloading, once per press.
        if (Input.GetKeyDown(KeyCode.R))
        {
            clear_count = 0;
            UnityEngine.SceneManagement.SceneManager.LoadScene("HardScene");
        }


        Ray ray;
        RaycastHit hit;
        var maxDistance = 1000f;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        GameObject selectedObject;

        // Cast every frame, so hovering is enough to act on a piece.
        if (Physics.Raycast(ray, out hit, maxDistance)){

            if (hit.collider.gameObject.tag == "Cube"){

                selectedObject = hit.collider.gameObject;

                if (selectedObject.name != "Cube_cylin_hard(Clone)")
                {
                    // Gravity is off only until a plain piece's first hit, so each plain piece is
                    // counted once.
                    if (hit.rigidbody.useGravity == false)
                    {
                        clear_count++;
                        gameObject.GetComponent<AudioSource>().PlayOneShot(SE);
                        if (clear_count == cube_num )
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


                    // Runs for every Cube-tagged hit. A cylinder stays held by its hinge until the
                    // release below.
                    hit.rigidbody.useGravity = true;
                    hit.rigidbody.isKinematic = false;

                    if (selectedObject.name == "Cube_cylin_hard(Clone)")
                    {
                        // Goes up once per hovered frame, and the marker follows the piece while
                        // the count is below 50.
                        selectedObject.GetComponent<Cubes_manager>().break_count++;
                    if (selectedObject.GetComponent<Cubes_manager>().break_count < 50)
                    {
                        Gobj.GetComponent<Rigidbody>().position = selectedObject.GetComponent<Rigidbody>().position;
                    }
                    else
                    {
                        Gobj.GetComponent<Rigidbody>().position = new Vector3(100, 100, 100);
                    }

                    // The hinge is released at exactly 30, below the 50 that parks the marker, so
                    // on hover frames 30 to 49 the marker still follows the freed piece. The
                    // equality test counts the piece once.
                    if (selectedObject.GetComponent<Cubes_manager>().break_count == 30)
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
            // Nothing was hit, so the marker is moved out of the play area.
            Gobj.GetComponent<Rigidbody>().position = new Vector3(100, 100, 100);
            selectedObject = null;
        }
    }
}
