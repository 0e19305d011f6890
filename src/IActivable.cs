/// <summary>
/// Implementers provide Activate and Desactivate, which both take no arguments and return nothing.
/// </summary>
public interface IActivable
{
	void Activate();

	void Desactivate();
}
