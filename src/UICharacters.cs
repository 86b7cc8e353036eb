/*
 * Types out a Text's starting content letter by letter: Start saves and clears it, then TypeText
 * waits a second and appends each character with a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICharacters : MonoBehaviour
{
	public AudioSource typeSound1;
  private string message;
  private Text textComp;
 
  public float letterPause = 0.2f;

	
  void Start()
  {
	  
    textComp = GetComponent<Text>();
    message = textComp.text;
    textComp.text = string.Empty;
	
 
    StartCoroutine(TypeText());
	
	
	  
  }

  // Update is called once per frame
  void Update()
  {
    
	  
  }

  IEnumerator TypeText()
  {
    yield return new WaitForSeconds(1f);
    foreach(char letter in message.ToCharArray())
    {
      textComp.text += letter;
	typeSound1.Play();
      // Each letter waits one frame plus letterPause seconds.
      yield return 0;
      yield return new WaitForSeconds(letterPause);
    }
  }



}
