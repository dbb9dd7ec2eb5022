public class LevelManager : MonoBehaviorHelper<LevelManager>
{
	#region Public Variables

	// The level in play, from 1
	public int currentLevel = 1;

	#endregion
}
