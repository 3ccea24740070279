/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace QUARONIX.Components
{
	public delegate void DWorkCallback();
}
