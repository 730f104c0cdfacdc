/// <summary>
/// Music track codes: main themes 1 to 3, in-game tracks 10 to 14, Max 15.
/// </summary>
public enum BGMSoundType
{
    Main_1 = 1,
    Main_2 = 2,
    Main_3 = 3,
    InGameStart = 10,
    InGameInning = 11,
    InGameWin = 12,
    InGameLose = 13,
    InGamePlayerChange = 14,
    Max = 15
}
