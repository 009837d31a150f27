/*
 * Component holding a private ItemController field, with empty Start and Update methods.
 */
using UnityEngine;

using Assets._Scripts;



public class Thrower : MonoBehaviour
	{
		private ItemController item;
		void Start()
		{
		}

		void Update()
		{			
		}






	}
