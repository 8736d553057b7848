/// <summary>
/// Purchase results: None is 0, Success is 2 and Fail is 3.
/// </summary>
public enum ccIapPurchaseResult
{
    None,
    Success = 2,
    Fail = 3
};
