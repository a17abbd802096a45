/// <summary>
/// Contract with one parameterless method, TriggerStart, returning nothing.
/// </summary>
public interface ITriggerable
{
	void TriggerStart();
}
