/*
 * Lists a recorder's states: recording, paused or preprocessing.
 */
namespace Moments
{
    public enum RecorderState
    {
        Recording,
        Paused,
        PreProcessing
    }
}
