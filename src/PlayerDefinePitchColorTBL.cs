public class PlayerDefinePitchGradeData : GradeColorData
{
}

/// <summary>
/// Grades of a pitch rating (TBL/PlayerDefinePitchColorTBL).
/// </summary>
public class PlayerDefinePitchColorTBL : GradeColorTBL<PlayerDefinePitchColorTBL, PlayerDefinePitchGradeData>
{
}
