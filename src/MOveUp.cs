/*
 * Raises this object at 0.15 units per second for six seconds, then two seconds later shows the
 * instruction and blue light, swaps the shown path, stores mission 9 and stops the game sound.
 */
using UnityEngine;

public class MOveUp : MonoBehaviour {

    public GameObject Instruction;
    public GameObject BlueLight;
    public GameObject[] Showpath;
	public AudioSource GameSound;
    bool trigger;
    Helper helper;
    void Start()
    {
        Invoke("SetOff", 6);
        trigger = true;

    }
    void Update()
    {
        if (trigger)
        {
            // Scaling by deltaTime makes the six-second lift total about 0.9 units at any frame
            // rate.
            transform.Translate(Vector3.up * Time.deltaTime * 0.15f);
        }
    }
    void SetOff()
    {
        trigger = false;
        Invoke("INstructionsSetOn", 2);
    }
    void INstructionsSetOn()
    {
        Instruction.SetActive(true);
        PlayerPrefs.SetInt("Missions", 9);
        Showpath[0].SetActive(false);
        Showpath[1].SetActive(true);
        BlueLight.SetActive(true);
        GameSound.Stop();
    }
}
