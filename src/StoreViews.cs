/// <summary>
/// The store's pages; Store is the only one, and both GotoBack and Reset return to it.
/// </summary>
public enum StoreViews { Store }
