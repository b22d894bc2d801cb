using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//PART OF DIALOGUE TUTORIAL
public class Dialogue : MonoBehaviour
{
    public TextMeshProUGUI textComponent;
    public string[] lines;
    public float textSpeed;
    private int index;

    // Start is called before the first frame update
    void Start()
    {
        // Starts empty so TypeLine appends onto a blank box and the finished text can equal
        // lines[index].
        textComponent.text = string.Empty; //declares dialouge box text as EMPTY

        startDialogue();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)) //checks if space is pressed
        {
            //button behaviour

            if (textComponent.text == lines[index]) //skips to next line if you spam the key
            {
                // Advancing only happens once the whole line is shown, so the first Space press
                // completes a line and the second moves on.
                if (index < lines.Length - 1) //if not on last line, call next line
                {
                    nextLine();
                }
                else //deactivate dialogue box if you're ON the last line
                {
                    gameObject.SetActive(false);
                }
            }
            else //this is typewriter effect, you can skip if this runs and you spam it, refer to above if()
            {
                // Stops the typing coroutine before filling the line; otherwise it would keep
                // appending letters after the full text.
                StopAllCoroutines();
                textComponent.text = lines[index];
            }
        }
    }

    //start dialogue
    void startDialogue()
    {
        index = 0; //tells index to print first item in our list of items
        // lines needs at least one entry, since both TypeLine and Update index lines[index].
        StartCoroutine(TypeLine()); 
    }

    //typing animation
    IEnumerator TypeLine()
    {        //print each LETTER individually           //makes it into array of chars   
        // Each letter waits textSpeed seconds, so a 20-letter line at 0.05 takes one second.
        foreach (char c in lines[index].ToCharArray())
        {
            textComponent.text += c; //add letter to each dialouges
            yield return new WaitForSeconds(textSpeed); //allows for speed of type animation to be adjusted
        }
    }

    //next line after dialogue
    void nextLine()
    {
        if (index < lines.Length - 1) //checks if we are not on the last line
        {
            index++;  //moves to next line

            textComponent.text = string.Empty; //clears previous text

            StartCoroutine(TypeLine()); //restarts the typing animation for the new line
        }
        else //for when we are ON last line and wait for player input
        {
            transform.parent.gameObject.SetActive(false); //disables dialogue box when player clicks on last message
        }
    }
}
