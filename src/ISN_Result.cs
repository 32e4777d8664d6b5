/// <summary>
/// Records whether an operation succeeded. Both error constructors and every SetError call mark the
/// result failed and keep the error, while the bool constructor sets the flag directly.
/// </summary>
public class ISN_Result  {
	
	protected ISN_Error _Error;
	protected bool _IsSucceeded = true;
	
	public ISN_Result(bool IsResultSucceeded) {
		_IsSucceeded = IsResultSucceeded;
	}
	
	public ISN_Result(ISN_Error e) {
		SetError(e);
	}
	
	public ISN_Result(string errorData) {
		ISN_Error e = new ISN_Error(errorData);
		SetError(e);
	}

	
	public bool IsSucceeded {
		get {
			return _IsSucceeded;
		}
	}
	
	public bool IsFailed {
		get {
			return !_IsSucceeded;
		}
	}
	
	public ISN_Error Error {
		get {
			return _Error;
		}
	}

	public void SetError(ISN_Error e) {
		_Error = e;
		_IsSucceeded = false;
	}
	
}
