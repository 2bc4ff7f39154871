/*
 * Delegate for event callbacks that take no arguments and return nothing.
 */
namespace CustomCode
{
	public delegate void EmptyEventHandler ();
}
