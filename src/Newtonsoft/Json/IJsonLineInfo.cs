/*
 * Exposes a line number and position; HasLineInfo tells whether they are available.
 */
namespace Newtonsoft.Json
{
    public interface IJsonLineInfo
    {
        bool HasLineInfo();

        int LineNumber { get; }

        int LinePosition { get; }
    }
}
