/// <summary>
/// Internal enum holding one setup change kind, Name, valued 1.
/// </summary>
internal enum CHANGE_SETUP
{
    Name = 1
}
