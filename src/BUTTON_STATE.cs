/// <summary>
/// A button state; only PURCHASED is defined, with value 1.
/// </summary>
public enum BUTTON_STATE { PURCHASED = 1 }
