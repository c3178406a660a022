/*
 * Enumeration that gives false and true the fixed integer values 0 and 1.
 */
namespace Honeywell.DataCollection.Decoding
{
    internal enum CBool
    {
        False = 0,
        True = 1
    }
}
