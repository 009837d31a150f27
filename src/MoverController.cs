using UnityEngine;

/// <summary>
/// Starts the mover's animator in the rope-holding state.
/// </summary>
public class MoverController : MonoBehaviour {

    Animator moverAnim;
	// Use this for initialization
	void Start () {
        moverAnim = gameObject.GetComponent<Animator>();
        moverAnim.SetBool("holdingRope", true);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
