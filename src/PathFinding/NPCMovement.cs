using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace PathFinding
{
	public class NPCMovement : MonoBehaviour {

		private List<Node> currentPath;
		//Variables calculating movement for an NPC to a new node
		private Node lastTarget;
		private int _currTarget;
		public bool Moving;
		private Vector3 _direction;
		public float MovementSpeed = 500f;
		//Animator used by the NPC
		private Animator _anim;
		//Checks if the NPC is going to survive a scripted event
		private bool _immortal;

		//Added to make animations more fluid
		private bool _doAnimations = true;
		private float animationSpeed = 2f;

		//Added Paths variable here which is a queue of paths for NPCs,
		//To allow them to go to a destiation, and then be told to go somewhere else afterwards.
		public Queue<List<Node>> Paths = new Queue<List<Node>>();

		public void InitPath(List<Node> path){
			Paths.Enqueue (path);
			InitPath (true);
		}

		/// <summary>
		/// Initialises the position of the NPC, and sets the animator
		/// </summary>
		/// <param name="moving">Whether the NPC starts moving.</param>
		public void InitPath(bool moving){
			currentPath = Paths.Dequeue ();
			transform.position = currentPath [0].Vector3 (transform.position.y);
			_currTarget = currentPath.Count > 1 ? 1 : 0;
			lastTarget = currentPath [0];
			Moving = moving;
			if (currentPath != null) {
				_direction = currentPath [_currTarget].Vector3 (0) - lastTarget.Vector3 (0);
			}
			if (_anim == null) {
				_doAnimations = false;
			} 
		}

		/// <summary>
		/// Prevents the NPC from being removed when it reaches its destination
		/// </summary>
		public void GrantImmortality(){
			_immortal = true;
		}


		// Use this for initialization
		void Start () {
			if (this.GetComponent<Animator> () != null) {
				_anim = this.GetComponent<Animator> ();
			} else {
				_anim = GetComponentInChildren<Animator> ();
			}
		}

		/// <summary>
		/// Starts the movement for the NPC
		/// </summary>
		public void StartMovement(){	
			_direction = currentPath [_currTarget].Vector3 (0) - lastTarget.Vector3 (0);
			transform.rotation = calculateRotationAngle (_direction);
			_anim.SetBool ("walking", true);
			Moving = true;
		}

		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update () {
			if (currentPath != null && currentPath.Count > 1) {
				if (reachedTarget ()) {	
					lastTarget = currentPath [_currTarget];
					if (_currTarget < currentPath.Count - 1) {
						_currTarget++;
						_direction = currentPath [_currTarget].Vector3 (0) - lastTarget.Vector3 (0);
						transform.rotation = calculateRotationAngle (_direction);
					}else if(!_immortal){
						//If path has finished remove the NPC
						GameObject.FindGameObjectWithTag("NPC").GetComponent<NPCController>().KillNPC(this.gameObject);
					}else if (Paths.Count > 0) {
						InitPath (true);
					} else {
						_direction = Vector3.zero;
						_anim.SetBool ("walking", false);
					}
				}
				//Only moves the NPC while movement is enabled
				if (Moving) {
					transform.position += _direction * MovementSpeed * Time.deltaTime;
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether the NPC has reached its target or not
		/// </summary>
		private bool reachedTarget(){
			if(Vector3.Distance(transform.position, lastTarget.Vector3(transform.position.y)) >= 
					Vector3.Distance(currentPath[_currTarget].Vector3(transform.position.y), lastTarget.Vector3(transform.position.y))){		
				return true;
			}
			return false;
		}

		/// <summary>
		/// Calculates the rotation angle
		/// </summary>
		/// <returns>The rotation angle.</returns>
		/// <param name="dir">Dir.</param>
		private Quaternion calculateRotationAngle(Vector3 dir){
			return Quaternion.LookRotation(dir);
		}
	}
}
