/// <summary>
/// Defines the signature of event handlers for events relating to property value
/// changes, where the changed value is included in the parameters of the call
/// </summary>
/// <typeparam name="T">The type of the property value</typeparam>
/// <param name="sender">The object which raised the event</param>
/// <param name="value">The value of the property which has changed</param>
[dfEventCategory( "Properties" )]
public delegate void ValueChangedEventHandler<T>( object sender, T value );
