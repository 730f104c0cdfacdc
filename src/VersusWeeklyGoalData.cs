/// <summary>
/// 주간 목표 한 줄: 목표 종류와 달성 조건.
/// </summary>
public class VersusWeeklyGoalData
{
	/// <summary>
	/// 달성 조건. 선수 수를 세는 목표는 선수 한 명의 기록이 value 이상인지(IsSatisfyValue) 보고,
	/// 그런 선수가 count 명 이상이면 달성이다. count 가 0 이면 팀 값이 value 이상이면 달성.
	/// </summary>
	public class Terms
	{
		public int value;
		public int count;

		public Terms(int _value, int _count)
		{
			value = _value;
			count = _count;
		}

		public bool IsSatisfyValue(int userValue)
		{
			return value <= userValue;
		}

		public bool IsSatisfy(int userValue)
		{
			return (0 < count) ? (count <= userValue) : IsSatisfyValue(userValue);
		}
	}

	public int					uID;
	public Versus.GoalType		goalType;
	public Terms				goalTerms;
	public int					descStringID;
}
