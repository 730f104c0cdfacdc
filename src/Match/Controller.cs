namespace Match
{
    /// <summary>
    /// 경기의 한 쪽을 움직이는 조작 (GameController 가 들고 있다)
    /// </summary>
    public abstract class Controller
    {
    }
}
