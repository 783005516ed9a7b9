/*
 * Gives three fixed integer values the names tutorial, payment and gameYell.
 */
namespace Obtero.Common
{
    public static class FoxLtvPoint
    {
        public const int tutorial = 3103;
        public const int payment = 3104;
        public const int gameYell = 6323;
    }
}
