/// <summary>
/// Callback taking a single untyped object value.
/// </summary>
public delegate void UIBindingCallback(object value);
