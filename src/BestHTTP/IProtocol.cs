/*
 * Minimal protocol contract: a closed flag and a HandleEvents hook.
 */
namespace BestHTTP
{
    public interface IProtocol
    {
        bool IsClosed { get; }

        void HandleEvents();
    }
}
