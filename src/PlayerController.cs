/*
 * Holds one pending Interaction and shows its offer text. Pressing E runs its Work and marks it
 * Used. A non-repeatable interaction runs only once, and its prompt is then cleared. Other
 * components set and clear the pending interaction through OfferInteraction and
 * CancelInteractionOffer.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets._Scripts;


public class PlayerController : MonoBehaviour 
{
	public Text interactionText;
	public Item item;
	private Interaction currentInteraction;

	void Update()
	{
		   if (Input.GetKeyDown(KeyCode.E))
			{
				if (currentInteraction != null)
				{
					  if (currentInteraction.Repeatable || !currentInteraction.Used)
					  {          
						  currentInteraction.Work.Invoke();
						  currentInteraction.Used = true;

						  if (currentInteraction.Repeatable == false) {
								interactionText.text = string.Empty;
						  }
					  }
				}	
         
			}
   
         
	}

	public void OfferInteraction(Interaction i)
	{
		currentInteraction = i;
		if (currentInteraction.Repeatable || !currentInteraction.Used ) {
			interactionText.text = i.Offer; 
		}
	
	}

	public void CancelInteractionOffer(Interaction i)
	{
	   // Matching on Name means a cancel sent for a different interaction leaves the current one
	   // in place.
	   if (currentInteraction != null && i.Name == currentInteraction.Name)
	   {
		   currentInteraction = null;
		   interactionText.text = string.Empty;
	   } 
	}

	public void GiveItem(Item item)
	{
			this.item = item;
	}
}
