// Stand-ins for Stan's Assets' iOS Native StoreKit types: InAppPurchaseState, IOSProductTemplate,
// IOSStoreKitResult (a transaction's outcome) and IOSStoreKitVerificationResponse (the answer of
// Apple's verifyReceipt service).
using SA.Common.Models;

public enum InAppPurchaseState {
	Purchased,
	Restored,
	Deferred,
	Failed
}

public class IOSProductTemplate {

	public IOSProductTemplate(string id) {
		Id = id;
	}

	public string Id { get; private set; }
}

public class IOSStoreKitResult : Result {

	public IOSStoreKitResult(string productIdentifier, string transactionIdentifier, string receipt) {
		ProductIdentifier = productIdentifier;
		TransactionIdentifier = transactionIdentifier;
		Receipt = receipt;
		State = InAppPurchaseState.Purchased;
	}

	public IOSStoreKitResult(string productIdentifier, Error error) : base(error) {
		ProductIdentifier = productIdentifier;
		TransactionIdentifier = string.Empty;
		Receipt = string.Empty;
		State = InAppPurchaseState.Failed;
	}

	public string ProductIdentifier { get; private set; }
	public InAppPurchaseState State { get; private set; }
	public string Receipt { get; private set; }
	public string TransactionIdentifier { get; private set; }
}

public class IOSStoreKitVerificationResponse {

	public int status;
	public string receipt;
	public string productIdentifier;
	public string originalJSON;
}
