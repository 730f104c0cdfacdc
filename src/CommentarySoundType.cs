/// <summary>
/// Holds only Max at zero, so it names no sound kinds at all.
/// </summary>
public enum CommentarySoundType
{
    Max = 0
}
