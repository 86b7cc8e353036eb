using UnityEngine;

public class ShowWay : MonoBehaviour
{
	public GameObject[] Showpath;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	/// <summary>
	/// Mission 3 swaps path 0 for path 1 and mission 7 swaps path 2 for path 3, so mission 7 needs
	/// four entries.
	/// </summary>
	void OnTriggerEnter(Collider Other)
	{
		if(Other.tag=="Player" && PlayerPrefs.GetInt("Missions")==3)
		{
			Showpath[0].SetActive(false);
			Showpath[1].SetActive(true);
		}
		if(Other.tag=="Player" && PlayerPrefs.GetInt("Missions")==7)
		{
			Showpath[2].SetActive(false);
			Showpath[3].SetActive(true);
		}
	}
}
