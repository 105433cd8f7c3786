/*
 * Declares a delegate type for handlers that take no arguments and return nothing.
 */
namespace FennoLia
{
    public delegate void EmptyEventHandler();
}
