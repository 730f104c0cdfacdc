/// <summary>
/// 게임 재화 값. Point 는 현재 값과 바뀌기 직전 값을 함께 들고 있어, 화면이 증감을 보여줄 수 있다.
/// </summary>
public static class GameMoney
{
	public class Point
	{
		public long current		{ get; private set; }
		public long previous	{ get; private set; }
		public long change		{ get { return current - previous; } }

		public Point()
		{
			current = 0;
			previous = 0;
		}

		public void SetPreviousValue()
		{
			previous = current;
		}

		public void SetValue(long value)
		{
			current = value;
		}
	}
}
