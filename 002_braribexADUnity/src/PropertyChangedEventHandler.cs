/// <summary>
/// Defines the signature of event handlers for control property changes
/// </summary>
/// <typeparam name="T">The type of the property value</typeparam>
/// <param name="control">The control whose property has changed</param>
/// <param name="value">The new value of the property</param>
[dfEventCategory( "Properties" )]
public delegate void PropertyChangedEventHandler<T>( dfControl control, T value );
