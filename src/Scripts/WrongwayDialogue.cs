using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//PART OF DIALOGUE TUTORIAL
//Basically accompanies colider volume as DIALOGUE BOX MODE.
public class WrongwayDialogue : MonoBehaviour
{
    public TextMeshProUGUI textComponent;
    public string[] lines;
    public float textSpeed;
    private int index; //KEEPS TRACK OF LINE INDEX (ONLY ONE LINE SHOWS AT A TIME)

    void Start()
    {
        // Starts empty so the typed line can later equal lines[index]; nothing types until the
        // trigger fires.
        textComponent.text = string.Empty; //declares dialouge box text as EMPTY. UNLIKE F.main dialogue, ACTIVE = FALSE AND ONFALSE = FALSE on box
        //NO AUTO_START MODE (unlike OG version)
    }

    //THIS IS THE NEW TRIGGER OR SMTH
    //ACTIVATE TEXT WHEN YOU TOUCH COLLIDER ARROUND IT
    void OnTriggerEnter(Collider other)
    {
        // Only Player-tagged colliders start it; OnTriggerEnter needs a trigger collider here and
        // a Rigidbody on one side.
        if (other.CompareTag("Player"))
            startDialogue();
    }

    //neeew start function (because of above)
    void startDialogue()
    {
        index = 0;
        StartCoroutine(TypeLine());
    }

    //typewriter animation
    IEnumerator TypeLine()
    {        //print each LETTER individually           //makes it into array of chars   
        // Each letter waits textSpeed seconds, so a 20-letter line at 0.05 takes one second.
        foreach (char c in lines[index].ToCharArray())
        {
            textComponent.text += c; //add letter to each dialouges
            yield return new WaitForSeconds(textSpeed); //allows for speed of type animation to be adjusted
        }
    }

    //next line function (UNLIKE ORIG OG)
    void nextLine()
    {
        if (index < lines.Length - 1) //checks if we are not on the last line
        {
            index++;  //moves to next line

            textComponent.text = string.Empty; //clears previous text

            StartCoroutine(TypeLine()); //restarts the typing animation for the new line
        }
        else //unlike OG
        {
            // Disabling this object also stops its coroutines and Update.
            gameObject.SetActive(false); //disables dialogue box when player clicks on last message
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)) //checks if space is pressed
        {
            // The line must be fully shown before Space advances; an earlier press only completes
            // it.
            if (textComponent.text == lines[index])//skips to next line if you spam the key
                nextLine();

            else //line still typing
            {
                // Stopped first so the coroutine cannot append letters after the full line is set.
                StopAllCoroutines(); //STOP TYPEting animation when user tries to skip if letters are more.
                textComponent.text = lines[index]; //skips to that final line
            }
        }
    }
}
