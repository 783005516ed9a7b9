// Stand-in for the At.Pkgs logging library. The game's files import its namespace but call nothing in
// it, so this only makes the namespace exist.
namespace At.Pkgs.Logging
{
    internal static class Namespace
    {
    }
}
