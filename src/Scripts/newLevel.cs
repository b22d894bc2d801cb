using UnityEngine;
using UnityEngine.SceneManagement;

public class newLevel : MonoBehaviour
{
    //map specific
    public Camera cam;
    public GameObject vfxgraph;
    public GameObject interactable;
    public int myDist = 6;
    public GameObject player;

    bool close = false;

    /// <summary>
    /// Build index given straight to LoadScene; the scene must be in Build Settings.
    /// </summary>
    public int sceneNumber;

    public GameObject hoverCanvas;   //player hovering
    private bool isHovering = false;

    // Start is called before the first frame update
    void Start()
    {
        vfxgraph.SetActive(false);
        hoverCanvas.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // raycasting
        RaycastHit hit;
        // Only Interactable-tagged hits count as hovering; a miss leaves the previous state.
        if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (hit.collider.CompareTag("Interactable"))
            {
                print("hit");
                vfxgraph.SetActive(true);
                isHovering = true;
            }
            else
            {
                vfxgraph.SetActive(false);
                isHovering = false;
            }
        }

        if (isHovering)
        {
            hoverCanvas.SetActive(true);
        }
        else
        {
            hoverCanvas.SetActive(false);
        }

        if (Input.GetKeyDown("e"))
        {
            if (close == true)
            {
                close = false;
            }
            else
            {
                // dist() only ever sets close to true, so a press out of range changes nothing.
                dist();
                print("interaction");
            }

        }


        // Once dist() sets close, the scene load starts in the same frame.
        if(close == true) 
        { 
            changeLevel();
        }
    }


    /// <summary>
    /// Measures from the player to the nearest point on the interactable's collider, not its
    /// centre.
    /// </summary>
    public void dist()
    {
        //getting distance between player and the interactable object
        Collider interactableCollider = interactable.GetComponent<Collider>();
        Vector3 closestPoint = interactableCollider.ClosestPoint(player.transform.position);

        float dist = Vector3.Distance(closestPoint, player.transform.position);
        Debug.Log("Distance: " + dist); // check the distance value (for DEBUG)

        //actual interactable stuff
        if (dist < myDist)
        {
            close = true;
            print("close enough");
        }
    }

    void changeLevel()
    {
        SceneManager.LoadScene(sceneNumber); //not using next level because i want tutorial to only appear once, next level just starts next line in build index, not necessarily 'next level' in gameplay (dont know if this makes sense)
        print("next level");
    }
}
