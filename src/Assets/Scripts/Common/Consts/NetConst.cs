public class NetConst {
	/// <summary>
	/// Error codes start at 1, and no constant here uses 0.
	/// </summary>
	public const int ERR_TIMEOUT = 1;	//响应超时
	public const int ERR_EXCEPTION = 2;	//异常
	
	public NetConst () {
	}
}
