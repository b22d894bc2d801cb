using UnityEngine;

//uses radius from interactable objects

public class Interactable2 : MonoBehaviour
{

    //map specific
    public Camera cam;
    public GameObject vfxgraph;
    public GameObject interactable;
    public GameObject player;// looks for player avatar
    /// <summary>
    /// Toggled by E: pressing while close clears it, otherwise dist() decides whether to set it.
    /// </summary>
    bool close = false; //detects distance
    public int myDist = 6; //distance between player and interactable
    public GameObject canvas2; //this is for print outs lol
    public GameObject hoverCanvas;   //player hovering
    private bool isHovering = false;


    // Start is called before the first frame update

    void Start()
    {
        vfxgraph.SetActive(false); //on awake, inactive
        hoverCanvas.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // raycasting
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (hit.collider.CompareTag("Interactable"))
            {
                print("hit");
                vfxgraph.SetActive(true);
                isHovering = true;
            }
            else if (hit.collider.CompareTag("Device"))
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
        // isHovering keeps its last value when the ray hits nothing, so the hover canvas stays as
        // it was.
        if (isHovering)
        {
            hoverCanvas.SetActive(true);
        }
        else
        {
            hoverCanvas.SetActive(false);
        }

        // interactable button
        if (Input.GetKeyDown("e"))
        {
            if (close == true)
            {
                close = false;
            }
            else
            {
                dist();
                print("interaction");
            }

        }

        // ONLY FOR OTHER INTERACTABLE BUT IN A SEPARATE TUTORIAL
        if (close == true)
        {
            canvas2.SetActive(true);
            // A Device-tagged object disables itself, stopping this Update, so canvas2 stays
            // shown.
            if (gameObject.CompareTag("Device"))
            {
                gameObject.SetActive(false);

            }
        }
        else
        {
            canvas2.SetActive(false);
        }
    }


    /// <summary>
    /// Measures to the nearest point of the interactable's collider rather than its centre, so
    /// large objects count as reachable from their edges.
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
}
