using System.Collections;
using UnityEngine;

/// <summary>
/// Trigger on the loose seeder. Touching a "Connector" swaps it for the hitched OriginalSeederMachine,
/// but only while neither Plow nor Trolley is set to 1.
/// </summary>
public class SeederMachine : MonoBehaviour {

    public GameObject Unattach_btn;
    public GameObject OriginalSeederMachine;
    public GameObject Instruction;
    public GameObject[] Showpath;

    private Rigidbody player;
    private RCCCarCamera camwork;

    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Rigidbody>();
        camwork = GameObject.FindGameObjectWithTag("RCC").GetComponentInChildren<RCCCarCamera>();
    }

    private void OnTriggerEnter(Collider Other)
    {
        if(Other.tag == "Connector" && PlayerPrefs.GetInt("Plow") != 1 && PlayerPrefs.GetInt("Trolley") != 1)
        {
            // In mission 3 the first hitch also advances Missions to 4, switches the path markers,
            // freezes the player while the instruction shows. Every hitch swaps models and the
            // camera and stores Seeder = 1.
            if(PlayerPrefs.GetInt("Missions") == 3)
            {
                GetComponentInParent<ProAboveDisplay>().enabled = false;
                Showpath[0].SetActive(false);
                Showpath[1].SetActive(true);
                PlayerPrefs.SetInt("Missions", 4);
                player.isKinematic = true;
                Instruction.SetActive(true);
            }
            PlayerPrefs.SetInt("Seeder", 1);
            gameObject.SetActive(false);
            OriginalSeederMachine.SetActive(true);
            Unattach_btn.SetActive(true);
            camwork.distance = 30;
            camwork.height = 12;
        }
    }

    public void Unattach_btnclicked()
    {
        Unattach_btn.SetActive(false);
        gameObject.SetActive(true);
        // With the collider off, the Connector cannot re-hitch the seeder for 8 scaled seconds.
        gameObject.GetComponentInChildren<BoxCollider>().enabled = false;
        StartCoroutine(Enableboxcollider());
        transform.position = OriginalSeederMachine.transform.position;
        transform.rotation = OriginalSeederMachine.transform.rotation;
        OriginalSeederMachine.SetActive(false);
        camwork.distance = 20;
        camwork.height = 10;
        PlayerPrefs.SetInt("Seeder", 0);
    }

    IEnumerator Enableboxcollider()
    {
        yield return new WaitForSeconds(8);
        gameObject.GetComponentInChildren<BoxCollider>().enabled = true;
    }
}
