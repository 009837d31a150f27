/*
 * Moves the player each frame from Vertical and Horizontal input along the camera controller's
 * forward and right axes. It turns the body to face the input direction plus the Mouse X turn, and
 * switches the walking animation on and off. LateUpdate then snaps the camera controller to the
 * player and applies the same mouse turn, so the camera follows. The EndGame situation takes
 * control away and hands the player to its NPCMovement component, which walks it along a path
 * generated to a fixed point.
 */
using System;
using UnityEngine;
using Assets.Constants;
using Assets._Scripts;

namespace Player {
	/// <summary>
	/// Uses an input transform to run a check to see if the player has controll. Then handles moving objects around.  
	/// </summary>
	public class PlayerMovement : MonoBehaviour, HasSituation {
		//Rougly need to rotate (angle board on ground)
		private readonly static float forwardDirection = 0;
		private readonly static float rightDirection = 90f;
		private readonly static float backwardDirection = 180f;
		private readonly static float leftDirection = 270f;
		/// <summary>
		/// Tolerance used both to decide whether an axis value counts as input and for FloatEqual
		/// comparisons.
		/// </summary>
		private readonly static float diff = 0.0001f;
		/// <summary>
		/// Sentinel meaning no direction; -1 lies outside every angle DetermineRotation can
		/// otherwise return.
		/// </summary>
		private readonly static float noRotation = -1f;

		private float _movementSpeed = 4.5f;
		private float _lastTarget = -1;
		private float _cameraMaxRotationSpeed = 5f;
		private GameObject _camera;
		private float _rotatedFrom;
		public bool playerHasControl = true;
		private float _rotateSpeed = 1.5f;
		private float verticalTranslation;
		private float horizontalTranslation;
		/// <summary>
		/// Last direction applied, so the facing is only rewritten when the input direction
		/// changes.
		/// </summary>
		private float currentAngle = noRotation;
		private Vector3 _cameraDisplacement;
		private GameObject _cameraController;
		private float _rotation = 0;
		private Situation mySituation;

		private Animator anim;
		private PathFinding.NPCMovement movementScript;
		public bool FlipMovement = false;

		void Awake() {
			movementScript = this.GetComponent<PathFinding.NPCMovement> ();
			this.mySituation = new Situation {
				Action = EndGame,
				Fires = true,
				Name = "EndGameEvent",
				SetOffTime = EventTimers.EndGameTime};
		}

		void Start () {
			_camera = GameObject.FindGameObjectWithTag ("MainCamera");
			_cameraDisplacement = _camera.transform.position - transform.position;
			_cameraController = GameObject.FindGameObjectWithTag ("Camera_Control");
			anim = GameObject.FindGameObjectWithTag ("Player_Body").GetComponent<Animator> ();
		}

		void Update() {
			verticalTranslation = 0f;
			horizontalTranslation = 0f;
			float cameraMvt = Input.GetAxis ("Mouse X");
			// Computed even without control, so LateUpdate keeps turning the camera when
			// playerHasControl is false.
			_rotation = cameraMvt * _rotateSpeed;
			if (playerHasControl) {
				verticalTranslation = Input.GetAxis ("Vertical") * _movementSpeed;
				horizontalTranslation = Input.GetAxis ("Horizontal") * _movementSpeed;
					//Movement based on the camera rotation
					transform.position += _cameraController.transform.forward * verticalTranslation * Time.deltaTime;
					transform.position += _cameraController.transform.right * horizontalTranslation * Time.deltaTime;
					float newAngle = DetermineRotation (horizontalTranslation, verticalTranslation);
					if (!FloatEqual (currentAngle, newAngle) && !FloatEqual (newAngle, noRotation)) {
						currentAngle = DetermineRotation (horizontalTranslation, verticalTranslation);
						// The applied yaw passes the inputs in the other order, so forward input
						// gives camera yaw + 0 and right input gives camera yaw + 90, wrapped with
						// % 360.
						transform.eulerAngles = new Vector3 (0, 
		                                            (_cameraController.transform.eulerAngles.y + DetermineRotation (verticalTranslation, horizontalTranslation)) % 360, 
		                                            0);
					}
					// Adds the mouse turn on top, matching the turn LateUpdate gives the camera
					// controller.
					transform.Rotate (new Vector3 (0, _rotation));

					if (verticalTranslation > diff || verticalTranslation < -diff || horizontalTranslation > diff || horizontalTranslation < -diff) {
						anim.SetBool ("walking", true);
					} else {
						anim.SetBool ("walking", false);
					}
				}
		}

		/// <summary>
		/// LateUpdate is called once per frame (after Update)
		/// </summary>
		void LateUpdate() {
			//Keeps the camera following the player
			_cameraController.transform.position = transform.position;
			_cameraController.transform.Rotate (new Vector3 (0, _rotation));
		}

		/// <summary>
		/// Determines the direction its facing
		/// </summary>
		/// <returns>The rotation.</returns>
		/// <param name="horizontal">Left and Right.</param>
		/// <param name="vertical">Forward and Backward.</param>
		public float DetermineRotation(float horizontal, float vertical) 
		{
			// Maps the signs of the two inputs to one of eight angles, or to noRotation when both
			// are within diff of zero. Two active axes average their angles: horizontal 1 and
			// vertical 1 give (0+90)/2 = 45. Forward with left would average to 135, the same as
			// backward with right, so that case is forced to 315.
			float angle = noRotation;
			float angle1 = noRotation;
			float angle2 = noRotation;
		  if (horizontal > diff)
			{
				angle1 = forwardDirection;
			} else if (horizontal < -diff)
			{
				angle1 = backwardDirection;
			}
			if (vertical > diff)
			{
				angle2 = rightDirection;
			} else if (vertical < -diff)
			{
				angle2 = leftDirection;
			}
			if (!FloatEqual (angle1, noRotation) && !FloatEqual (angle2, noRotation)) {
				angle = (angle1 + angle2) / 2;
				if (FloatEqual(angle2, leftDirection) && FloatEqual(angle1, forwardDirection)) {
					angle = 315f;
				}
			}else if(!FloatEqual(angle1, noRotation) || !FloatEqual(angle2, noRotation)){
				angle = FloatEqual(angle1, noRotation)?angle2: angle1;
			}
			return angle;
		}

		/// <summary>
		/// Returns whether or not two float values are equal
		/// </summary>
		/// <returns><c>true</c>, if the values are equal, <c>false</c> otherwise.</returns>
		/// <param name="a">First value.</param>
		/// <param name="b">Second value.</param>
		public bool FloatEqual(float a, float b) 
		{
			// Values count as equal when they differ by at most diff, so -1 and -1.00005 are
			// equal.
			bool ret = true;
			if (Math.Abs(a - b) > diff)
			{
				ret = false;
			}
			return ret;
		}

		public Situation GetSituation(){
			return this.mySituation;
		}

		/// <summary>
		/// Order matters here. The path is queued before InitPath dequeues it. Immortality stops
		/// NPCMovement from killing the player at the path's end. StartMovement then sets the
		/// facing and the walking animation.
		/// </summary>
		public void EndGame(){
			playerHasControl = false;
			PathFinding.GeneratePath path = new PathFinding.GeneratePath (transform.position, new Vector3 (-3.983f, 0f, 71f));
			movementScript.Paths.Enqueue (path.GetPath ());
			movementScript.InitPath (true);
			movementScript.GrantImmortality ();
			movementScript.StartMovement ();
		}

	}
}
