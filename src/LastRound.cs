/*
 * Ends the last mission: when the Player-tagged collider enters this trigger while Missions is 9,
 * it freezes the player's Rigidbody, disables itself and raises the reward flag that
 * GameManager.Update reads.
 */
using UnityEngine;

#pragma warning disable 618,1692

public class LastRound : MonoBehaviour 
{
    Rigidbody Player;

    void Start () {
        Player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Rigidbody>();
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player" && PlayerPrefs.GetInt ("Missions") == 9)
        {
            Player.isKinematic = true;
            gameObject.SetActive(false);
            StaticVariables.moneyincrease = true;
        }
    }
}
