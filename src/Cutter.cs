/*
 * Counts harvested crop pieces during mission 6 and then finishes the harvest. Each piece tagged
 * Sunflower, Wheat or Corn that enters the trigger is hidden and adds one to count, and the slider
 * shows count divided by a per-crop divisor. Once the slider passes 85, the matching field is
 * hidden, Player2 is frozen, 75 coins are added, the mission is set to 7 (the value AttachBarrow
 * checks), the path markers are swapped and the trolley display is enabled. Count and slider then
 * reset to 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class Cutter : MonoBehaviour {
	public Slider Vegetationslider; 
	public Text Vegetationtext; 
	public Text Coins; 
	public GameObject Instruction;
	public GameObject Switch_btn;
	public GameObject Wheat;  
	public GameObject Corn;  
	public GameObject Sunflower ;
	public GameObject SeederMachine;
	public GameObject TrolleyMachine;
	public GameObject[] Showpath;
	public AudioSource GameSound;
	/// <summary>
	/// Shared by all three crops and reset to 0 only on completion.
	/// </summary>
	private int count=0;
	private Rigidbody Player2;
	private bool trigger;
	private Helper helper;
	// Use this for initialization
	void Start () {
		// Start needs an object tagged Player2 with a Rigidbody in its children.
		Player2 = GameObject.FindGameObjectWithTag ("Player2").GetComponentInChildren<Rigidbody> ();

	}
	
	// Update is called once per frame
	void Update () {


	}

	void OnTriggerEnter(Collider Other){
		
			if (Other.tag == "Sunflower" && PlayerPrefs.GetInt ("Missions") == 6) {
				count += 1;
				Other.gameObject.SetActive (false);
				// Sunflower crosses 85 at the 253rd piece: 252 / 2.97 ≈ 84.85 and 253 / 2.97 ≈
				// 85.19.
				Vegetationslider.value = count /2.97F;
				Vegetationtext.text = Vegetationslider.value+"%";
				// Pressing Z in the same frame forces the value to 90, so the completion check
				// below passes at once.
				if (Input.GetKeyDown (KeyCode.Z)) {
					Vegetationslider.value = 90f;
					Debug.Log ("Done vegetation;");
				}
				if (Vegetationslider.value > 85) {
					Sunflower.SetActive (false);
					Player2.isKinematic = true;
					PlayerPrefs.SetInt ("Coins",PlayerPrefs.GetInt("Coins")+75);
					UpdateCash ();
					Instruction.SetActive (true);
					GameSound.Stop ();
					// Switch_btn is hidden only when GameComplete is exactly 1.
					if (PlayerPrefs.GetInt ("GameComplete") == 1) {
						Switch_btn.SetActive (false);
					}
					PlayerPrefs.SetInt ("Missions", 7);
					Showpath [0].SetActive (false);
					Showpath [1].SetActive (true);
					TrolleyMachine.GetComponentInChildren<ProAboveDisplay> ().enabled=true;
					Vegetationslider.value = 0;
					count = 0;
					Vegetationtext.text = Vegetationslider.value+"%";
					// A completion ad is shown unless ADSUNLOCK is 1.
					if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
						LanteVexADS.LevelCompletedAD ();
					}
				}

			}

			if (Other.tag == "Wheat" && PlayerPrefs.GetInt ("Missions") == 6) {
				Other.gameObject.SetActive (false);
				count += 1;
				// Wheat crosses 85 at the 108th piece: 107 / 1.27 ≈ 84.25 and 108 / 1.27 ≈ 85.04.
				Vegetationslider.value = count / 1.27F;
				Vegetationtext.text = Vegetationslider.value+"%";
				if (Input.GetKeyDown (KeyCode.Z)) {
					Vegetationslider.value = 90f;
					Debug.Log ("Done vegetation;");
				}
				if (Vegetationslider.value > 85) {
					PlayerPrefs.SetInt ("Coins",PlayerPrefs.GetInt("Coins")+75);
					UpdateCash ();
					Wheat.SetActive(false);
					Player2.isKinematic = true;
					Instruction.SetActive (true);
					GameSound.Stop ();
					if (PlayerPrefs.GetInt ("GameComplete") == 1) {
						Switch_btn.SetActive (false);
					}
					PlayerPrefs.SetInt ("Missions", 7);
					Showpath [0].SetActive (false);
					Showpath [1].SetActive (true);
					TrolleyMachine.GetComponentInChildren<ProAboveDisplay> ().enabled=true;
					count = 0;
					Vegetationslider.value = 0;
					Vegetationtext.text = Vegetationslider.value+"%";
					if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
						LanteVexADS.LevelCompletedAD ();
					}
				}

			}

			if (Other.tag == "Corn" && PlayerPrefs.GetInt ("Missions") == 6) {
				Other.gameObject.SetActive (false);
				// Here the forced 90 is replaced by the count value two lines down, so Z has no
				// effect for corn.
				if (Input.GetKeyDown (KeyCode.Z)) {
					Vegetationslider.value = 90f;
					Debug.Log ("Done vegetation;");
				}
				count += 1;
				// Corn crosses 85 at the 441st piece: 440 / 5.18 ≈ 84.94 and 441 / 5.18 ≈ 85.14.
				Vegetationslider.value = count /5.18F;
				Vegetationtext.text = Vegetationslider.value+"%";
				if (Vegetationslider.value > 85) {
					PlayerPrefs.SetInt ("Coins",PlayerPrefs.GetInt("Coins")+75);
					UpdateCash ();
					Corn.SetActive(false);
					Player2.isKinematic = true;
					Instruction.SetActive (true);
					GameSound.Stop ();
					PlayerPrefs.SetInt ("Missions", 7);
					if (PlayerPrefs.GetInt ("GameComplete") == 1) {
						Switch_btn.SetActive (false);
					}
					Showpath [0].SetActive (false);
					Showpath [1].SetActive (true);
					Vegetationslider.value = 0;
					TrolleyMachine.GetComponentInChildren<ProAboveDisplay> ().enabled=true;
					Vegetationtext.text = Vegetationslider.value+"%";
					count = 0;
					if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
						LanteVexADS.LevelCompletedAD ();
					}
				}

			}
		}

	void UpdateCash(){
		Coins.text = PlayerPrefs.GetInt ("Coins").ToString ();
	}
}
