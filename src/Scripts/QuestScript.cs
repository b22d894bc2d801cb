using UnityEngine;

public class QuestScript : MonoBehaviour
{
    public GameObject dialogueBox;
    public GameObject mainCanvas;

    void Start()
    {
        dialogueBox.SetActive(false);
    }

    void Update()
    {
        // Checked every frame, so dialogueBox is shown again whenever mainCanvas is hidden.
        if (!mainCanvas.activeInHierarchy) //once the main canvas is hidden
        {
            dialogueBox.SetActive(true); //show the dialogue box
        }
    }
}
