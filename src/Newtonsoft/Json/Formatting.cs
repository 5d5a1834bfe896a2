/*
 * Selects compact or indented output for written JSON.
 */
namespace Newtonsoft.Json
{
    public enum Formatting
    {
        None = 0,
        Indented = 1
    }
}
