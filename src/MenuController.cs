using UnityEngine;

/// <summary>
/// Slowly spins the main camera behind the menu.
/// </summary>
public class MenuController : MonoBehaviour {

    private GameObject camera;

    void Start()
    {
        camera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update () {
        // 0.1 degrees per frame: at 60 fps a full turn takes 60 seconds.
        camera.transform.eulerAngles += new Vector3(0f, 0.1f, 0f);
	}
}
