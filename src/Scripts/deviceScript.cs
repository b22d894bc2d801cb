/*
 * Drives a proximity interaction. Update raycasts from the mouse to highlight Device, Center or
 * Device2 colliders, and pressing E runs dist, which sets close when the player is near the
 * interactable. While close is set, this object's own tag picks the outcome. Device spawns a
 * prefab under OTI_Transform and destroys the interactable. Center spawns it lifted above that
 * point. Device2 spawns it, shakes the camera and loads a scene after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class deviceScript : MonoBehaviour
{
    public Camera cam;
    public GameObject vfxgraph;
    public GameObject interactable;
    public GameObject player;
    bool close = false;
    /// <summary>
    /// Compared as a float against the collider distance; the player must be strictly under 3 units
    /// from its surface.
    /// </summary>
    public int myDist = 3;

    public GameObject hoverCanvas;   //player hovering
    private bool isHovering = false;

    //game stuff
    public GameObject objectToInstantiate;
    public Transform OTI_Transform; // The Transform where you want to spawn the object

    /// <summary>
    /// Build index loaded by nextLevel.
    /// </summary>
    int nextScene = 6;


    void Start()
    {
        // Overrides any camera set in the inspector with the first active Camera that Unity finds.
        cam = FindObjectOfType<Camera>();
        vfxgraph.SetActive(false);
        hoverCanvas.SetActive(false);
    }



    void Update()
    {
        // raycasting
        RaycastHit hit;
        // A miss leaves isHovering and the highlight as they were on the previous frame.
        if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (hit.collider.CompareTag("Device"))
            {
                vfxgraph.SetActive(true);
                isHovering = true;
            }
            else if (hit.collider.CompareTag("Center"))
            {
                vfxgraph.SetActive(true);
                isHovering = true;
            }
            else if (hit.collider.CompareTag("Device2"))
            {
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
                dist();
                print("interaction");
            }

        }

        // Tests this object's own tag, not the tag of the collider under the mouse.
        if (close == true && gameObject.CompareTag("Device"))
        {
            Instantiate(objectToInstantiate, OTI_Transform);
            Destroy(interactable);
        }

        //ending spawns cd lol
        if (close == true && gameObject.CompareTag("Center"))
        {
            // Both references are checked, so a missing one logs an error instead of throwing.
            if (objectToInstantiate != null)
            {
                if (OTI_Transform != null)
                {
                    // Instantiate the object at the specified position with a slight offset
                    GameObject instantiatedObject = Instantiate(objectToInstantiate, OTI_Transform.position, OTI_Transform.rotation);

                    // Apply the upward offset
                    instantiatedObject.transform.position += new Vector3(0, 0.9f, 0);

                    // Apply the rotation
                    instantiatedObject.transform.rotation *= Quaternion.Euler(-90, 0, 90);

                    // Destroy the interactable object
                    Destroy(interactable);
                }
                else
                {
                    Debug.LogError("OTI_Transform is not assigned.");
                }
            }
            else
            {
                Debug.LogError("objectToInstantiate is not assigned.");
            }
        }

        //ending spawns cd to unlock level
        if (close == true && gameObject.CompareTag("Device2"))
        {
            Instantiate(objectToInstantiate, OTI_Transform);
            // Invoke finds nextLevel by name, so renaming it stops the delayed load.
            Invoke("nextLevel", 5);
            print("loading next scene");

            //camera shake
            CinemachineShake.Instance.ShakeCamera(10f, 5.5f);
            print("shaking");
            // Clearing close makes this branch run once per E press that finds the player in
            // range.
            close = false;
        }

    }

    void nextLevel()
    {
        SceneManager.LoadScene(nextScene);
    }

    public void dist()
    {
        //getting distance between player and the interactable object
        Collider interactableCollider = interactable.GetComponent<Collider>();
        // ClosestPoint returns the player's own position when inside the collider, giving distance
        // 0; 2.5 units away passes the default limit of 3.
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
