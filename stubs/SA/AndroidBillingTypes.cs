// Stand-ins for Stan's Assets' Android Native billing types: BillingResult (Google Play billing
// response code, message and purchase), GooglePurchaseTemplate and GoogleProductTemplate.
public class GooglePurchaseTemplate {

	public GooglePurchaseTemplate(string sku, string token) {
		SKU = sku;
		Token = token;
	}

	public string SKU { get; private set; }
	public string Token { get; private set; }
}

public class GoogleProductTemplate {

	public GoogleProductTemplate(string sku) {
		SKU = sku;
	}

	public string SKU { get; private set; }
}

public class BillingResult {

	// Google Play billing response codes.
	public const int OK = 0;
	public const int USER_CANCELED = 1;
	public const int ITEM_UNAVAILABLE = 4;
	public const int ERROR = 6;
	public const int ITEM_ALREADY_OWNED = 7;
	public const int ITEM_NOT_OWNED = 8;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) {
		Response = response;
		Message = message;
		Purchase = purchase;
	}

	public int Response { get; private set; }
	public string Message { get; private set; }
	public GooglePurchaseTemplate Purchase { get; private set; }
	public bool IsSuccess { get { return Response == OK; } }
}
