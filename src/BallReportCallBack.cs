/// <summary>
/// Callback taking one ObjectReportType argument and returning nothing.
/// </summary>
public delegate void BallReportCallBack(ObjectReportType type);
