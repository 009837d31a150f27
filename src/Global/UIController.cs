/*
 * Keeps a world-space panel turned toward the player and offset a short way toward them from its
 * start point. The panel shows only while the player is within three units of the panel's parent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Global
{
    public class UIController : MonoBehaviour {
        public GameObject panel;
        private float rotation;
        public float Distance = 0.2f;
        private float visibilityDistance = 3f;
        private Vector3 startPos;


        void Start () {
            startPos = panel.transform.position;
        }
        
        void Update () {
            // Position uses the yaw stored by the previous frame's UpdateRotation, so the offset
            // lags the turn by one frame.
            UpdatePosition();
            UpdateRotation();
            UpdateVisibility();
        }

        void UpdatePosition() {
            Vector3 newUIPosition;
            // The offset lies on a circle of radius Distance in the XZ plane; at yaw 90 with the
            // default Distance it is (0.2, 0, 0).
            float x = Mathf.Sin(rotation * Mathf.Deg2Rad) * Distance;
            float z = Mathf.Cos(rotation * Mathf.Deg2Rad) * Distance;
            newUIPosition = new Vector3(x, 0, z);
            panel.transform.position = startPos + newUIPosition;
        }

        void UpdateRotation() {
            Quaternion rot = Quaternion.LookRotation(GameObject.FindGameObjectWithTag("Player").transform.position - gameObject.transform.parent.transform.position);
            rotation = rot.eulerAngles.y;
            panel.transform.eulerAngles = new Vector3(panel.transform.eulerAngles.x, rotation + 180, panel.transform.eulerAngles.z);
        }


        void UpdateVisibility()
        {
            // Needs a Player-tagged object and a parent transform; every direct child of the panel
            // must carry a Text, or the loop below throws.
            float newAlpha = (Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, gameObject.transform.parent.transform.position) < visibilityDistance) ? 255 : 0;

            Color col = panel.GetComponent<Image>().color;
            col.a = newAlpha;
            panel.GetComponent<Image>().color = col;
            foreach (Transform child in panel.transform)
            {
                col = child.GetComponent<Text>().color;
                col.a = newAlpha;
                child.GetComponent<Text>().color = col;
            }
        }
    }
}
