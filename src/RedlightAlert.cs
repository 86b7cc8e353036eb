/*
 * In mission 8, when the trolley reaches this trigger, both vehicles freeze and a timed sequence
 * runs. The trigger object then turns itself off so it fires only once. StaticVariables.showtime
 * is set for 6 seconds. After it clears, PS turns on at 2 seconds and off at 9 seconds, and the
 * two rocks appear at 3 seconds.
 */
using UnityEngine;

public class RedlightAlert : MonoBehaviour {

    private Rigidbody Player;
    private Rigidbody Player2;
    public GameObject[] rocks;
    public GameObject INstruction;
    public GameObject PS;
	void Start ()
    {
        Player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Rigidbody>();
        Player2 = GameObject.FindGameObjectWithTag("Player2").GetComponentInChildren<Rigidbody>();
    }
	
	void Update ()
    {
		
	}

    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Trolley" && PlayerPrefs.GetInt("Missions") == 8)
        {
            gameObject.SetActive(false);
            Player.isKinematic = true;
            StaticVariables.showtime = true;
            // The times are in scaled seconds from contact: StopPipe at 6, PS on at 8, rocks at 9
            // and PS off at 15.
            Invoke("StopPipe", 6f);
            Player2.isKinematic = true;
        }
    }

    public void SetOn()
    {
        PS.SetActive(true);
    }

    public void SetOff()
    {
        PS.SetActive(false);
    }

    public void StopPipe()
    {
        StaticVariables.showtime = false;
        Invoke("SetOn", 2f);
        Invoke("SetOff", 9f);
        Invoke("Filling1", 3f);
    }

    public void Filling1()
    {
        // Expects rocks to have at least two entries.
        rocks[0].SetActive(true);
        rocks[1].SetActive(true);
    }
    

}
