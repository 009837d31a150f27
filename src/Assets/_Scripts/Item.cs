
namespace Assets._Scripts
{
    /// <summary>
    /// What the player holds; PlayerController.GiveItem hands one over.
    /// </summary>
    public class Item
    {
    }
}
