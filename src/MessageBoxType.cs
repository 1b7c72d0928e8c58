/// <summary>
/// Picks the popup's buttons; None and Wait show neither Ok nor Cancel.
/// </summary>
public enum MessageBoxType { None, YesNo, OkCancel, OnlyOk, OnlyCancel, Wait }
