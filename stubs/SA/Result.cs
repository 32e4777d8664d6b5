// Stand-in for Stan's Assets' SA.Common.Models.Result and Error: the outcome handed to the plug-ins'
// callbacks (succeeded, or failed with an error code and message).
namespace SA.Common.Models {

	public class Error {

		public Error(int code, string message) {
			Code = code;
			Message = message;
		}

		public int Code { get; private set; }
		public string Message { get; private set; }
	}

	public class Result {

		public Result() { }

		public Result(Error error) {
			Error = error;
		}

		public Error Error { get; private set; }
		public bool IsSucceeded { get { return Error == null; } }
	}
}
