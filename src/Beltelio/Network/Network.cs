// MiniGameResultController imports Beltelio.Network, and nothing that it uses lives there; the
// namespace is declared so that the import resolves.
namespace Beltelio.Network
{
}
