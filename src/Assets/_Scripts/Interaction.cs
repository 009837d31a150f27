/*
 * Describes one action offered to the player: its name, prompt text, callback to run and reuse
 * flags.
 */
namespace Assets._Scripts
{
    public class Interaction
    {
        public delegate void Callback();

        public string Name { get; set; }
        public string Offer { get; set; }
        public Callback Work { get; set; }
        public bool Repeatable { get; set; }
        public bool Used { get; set; }
        
    }
}
