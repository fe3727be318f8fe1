/// <summary>
/// The values of DatabaseController.IsGotList entries: TRIAL is a character not got yet, which the
/// daily trial can offer.
/// </summary>
public enum ePurchaseable
{
	TRIAL,
	PURCHASED
}
