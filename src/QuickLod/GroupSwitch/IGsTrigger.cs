/*
 * Read-only contract: implementers report a name and whether they are currently triggered, and
 * neither value can be set through it.
 */
namespace QuickLod.GroupSwitch
{
	public interface IGsTrigger
	{
		bool IsTriggered { get; }

		string Name { get; }
	}

}
