/// <summary>
/// Contract for components that attach and detach a data binding through paired Bind and Unbind
/// calls.
/// </summary>
public interface IDataBindingComponent
{

	void Bind();

	void Unbind();

} // interface IDataBindingComponent
