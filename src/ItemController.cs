using UnityEngine;

/// <summary>
/// Holds no state and reacts to nothing in Start or Update.
/// </summary>
public class ItemController : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void ThrowItem()
    {
    }
}
