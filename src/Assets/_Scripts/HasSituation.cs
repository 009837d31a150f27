/*
 * Contract for components that hand out a Situation object to callers.
 */
namespace Assets._Scripts
{
	public interface HasSituation
	{
		Situation GetSituation();
	}
}
