using UnityEngine;

public class DoorEnabler : MonoBehaviour
{
    public GameObject DoorTrigger;
    public GameObject DialogueBox;
    void Start()
    {
        DoorTrigger.SetActive(false);
    }

    void Update()
    {
        // Checked every frame; nothing here turns the trigger off again once the box closes.
        if (!DialogueBox.activeInHierarchy) //if dialogues box is DEACTIVEs
        {
            DoorTrigger.SetActive(true); //then activate this script (will handle opening and auto start next dialogue since we hinge to dialogues trigger)
        }
    }
}
