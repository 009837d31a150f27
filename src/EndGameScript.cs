using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Switches to the family scene when the player walks into this trigger.
/// </summary>
public class EndGameScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider col)
    {
        print(col.gameObject.name);
        if (col.gameObject.name == "Player")
        {
            // The scene must be listed in the build settings to load by name.
            SceneManager.LoadScene("FamilyScene");
        }
    }
}
