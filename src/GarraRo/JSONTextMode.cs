/*
 * Defines a two-value enum for JSON text mode: Compact (0) or Indent (1).
 */
namespace GarraRo
{
    public enum JSONTextMode
    {
        Compact = 0,
        Indent = 1
    }
}
