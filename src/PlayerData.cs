/*
 * Holds the player's sound and vibration settings, best score, diamond count, selected car and
 * purchased cars.
 */
using System.Collections.Generic;

public class PlayerData
{
    public bool SoundStatus { get; set; }
    public bool VibrationStatus { get; set; }
    public int BestScore { get; set; }
    public int DiamondCount { get; set; }
    public int SelectedCar { get; set; }
    public List<int> PurchasedCars { get; set; }
}
