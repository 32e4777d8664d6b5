/// <summary>
/// Holds an error code and a description; the string constructor leaves Code at 0 and Description
/// null.
/// </summary>
public class ISN_Error  {
		
		protected int _Code;
		protected string _Description;
		
		public ISN_Error(int code, string description) {
			_Code = code;
			_Description = description;
		}

		public ISN_Error(string errorData) {
		}
		
		public int Code {
			get {
				return _Code;
			}
		}

		public string Description {
			get {
				return _Description;
			}
		}
	
}
