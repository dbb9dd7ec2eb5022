/// <summary>
/// Holds the current level number, a new-level flag and two color ids.
/// </summary>
public class LevelData
{
    public int CurrentLevel { get; set; }
    public bool isNewLevel { get; set; }
    public int BackgroundColorId { get; set; }
    public int CyclinderColorId { get; set; }
}
