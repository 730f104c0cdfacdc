public class PlayerDefinePositionGradeData : GradeColorData
{
}

/// <summary>
/// Grades of a position rating (TBL/PlayerDefinePositionColorTBL).
/// </summary>
public class PlayerDefinePositionColorTBL : GradeColorTBL<PlayerDefinePositionColorTBL, PlayerDefinePositionGradeData>
{
}
