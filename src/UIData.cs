using System.Collections.Generic;

/// <summary>
/// Binds UI data properties to the callbacks that show them.
/// </summary>
public static class UIData
{
    static Dictionary<UIDataProp, List<UIBindingCallback>> _listeners = new Dictionary<UIDataProp, List<UIBindingCallback>>();

    public static void AddListener(UIDataProp prop, UIBindingCallback callback)
    {
        List<UIBindingCallback> list;
        if (!_listeners.TryGetValue(prop, out list)) {
            list = new List<UIBindingCallback>();
            _listeners[prop] = list;
        }
        list.Add(callback);
    }

    /// <summary>
    /// Calls every listener of the property with its new value.
    /// </summary>
    public static void Notify(UIDataProp prop, object value)
    {
        List<UIBindingCallback> list;
        if (!_listeners.TryGetValue(prop, out list)) {
            return;
        }
        foreach (UIBindingCallback callback in list.ToArray()) {
            callback(value);
        }
    }

    /// <summary>
    /// Drops every listener, as when the scene is unloaded.
    /// </summary>
    public static void Clear()
    {
        _listeners.Clear();
    }
}
