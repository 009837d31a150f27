/*
 * A fish item; CatController offers feeding only while the player holds one.
 */
namespace Assets._Scripts
{
    public class Fish : Item
    {

        public Fish() { }

    }
}
