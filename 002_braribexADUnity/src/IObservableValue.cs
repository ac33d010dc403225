/// <summary>
/// A value exposed as an object, plus a flag telling whether it has changed.
/// </summary>
public interface IObservableValue
{

	object Value { get; } 

	bool HasChanged { get; } 
}
