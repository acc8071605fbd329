/*
 * A handle on one sound that AudioManager plays.
 */
namespace Nirvana
{
    public interface IAudioPlayer
    {
        /// <summary>True while the sound waits for its delay or plays.</summary>
        bool IsPlaying { get; }

        void Stop();
    }
}
