namespace Garlania.IAP
{
	/// <summary>
	/// What a store call reports back: success or the store's error code and message.
	/// </summary>
	public class Result
	{
		public bool isSuccess { get; private set; }
		public int code { get; private set; }
		public string message { get; private set; }

		public Result(bool isSuccess, int code, string message)
		{
			this.isSuccess = isSuccess;
			this.code = code;
			this.message = message;
		}

		public override string ToString()
		{
			return string.Format("[IAP] Result success : {0}, code : {1}, message : {2}", isSuccess, code, message);
		}
	}
}
