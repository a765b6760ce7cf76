/// <summary>
/// The framework's namespace; the game's files import it but use nothing from it.
/// </summary>
namespace StarEngine
{
    internal class StarEngineInfo
    {
    }
}
