/// <summary>
/// Each value's name is the sprite MessageBox.Show puts on the icon.
/// </summary>
public enum AlertType { Question, Warning, Info, Coin }
