// Stand-in for the two ad services of the game (objects "Startaps" and "airpush"), which are not
// rebuilt here: each takes the "showads" message and shows nothing.
public class Ads : UnityEngine.MonoBehaviour
{
	public virtual void showads()
	{
	}
}
