/// <summary>
/// App-wide settings by name (Type) and value; SystemDefine reads them.
/// </summary>
public class SystemDefineTBL : ConstTBL<SystemDefineTBL, SystemDefineTBL.Type>
{
	public enum Type
	{
		NetworkLatencyTime,
		SeasonAutoResultDelay,
	}

	static public float GetValue(Type type)
	{
		return Value(type, true);
	}
}
