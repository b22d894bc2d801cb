using UnityEngine;
using UnityEngine.AI;

//FOLLOW OBJECT CD OBJECTIVE EXAMPLE

// can be replaced with actual game object pickup, works the same
public class InteractableObject : MonoBehaviour
{

    //map specific
    public Camera cam;
    public GameObject vfxgraph;

    //tutorial specific
    public GameObject child; //interactable object
    public GameObject newParent; //item it moves to after interaction - perhaps a set child object under a target, to destroy cd_obj later
    public NavMeshAgent InteractableObj;

    /// <summary>
    /// Once true, the agent is sent toward newParent every frame until E is pressed again.
    /// </summary>
    bool follow = false;

    public void dist() //distance between player and obj
    {
        // Measures child to newParent, not the player; follow starts only when they are under 3
        // units apart.
        float dist = Vector3.Distance(child.transform.position, newParent.transform.position); //2 item at once

        //actual interactable stuff
        if (dist < 3.0f)
        {
            follow = true;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        vfxgraph.SetActive(false); //on awake, inactive
    }

    // Update is called once per frame
    void Update()
    {
        // raycasting
        RaycastHit hit;
        // When the ray hits nothing, vfxgraph keeps its previous state.
        if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (hit.collider.CompareTag("Interactable"))
            {
                print("hit");
                vfxgraph.SetActive(true);
            }
            else
            {
                vfxgraph.SetActive(false);
            }
        }

        // interactable button
        if (Input.GetKeyDown("e"))
        {
            if (follow == true)
            {
                follow = false;
            }
            else
            {
                dist();
                print("interaction");
            }

        }

        if(follow == true)
        {
            // Re-issued each frame so the agent keeps tracking newParent as it moves.
            InteractableObj.SetDestination(newParent.transform.position); //follow
        }
        
    }

     private void FixedUpdate()
    {
    }


    public void MoveItem(Transform newParent)
    {
        child.transform.SetParent(newParent);
    }

    public void StopMovingItem(Transform newParent)
    {
        child.transform.SetParent(null);
    }
}
