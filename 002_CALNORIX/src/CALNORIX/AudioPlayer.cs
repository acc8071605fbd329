/*
 * A handle on one sound effect that AudioManager plays.
 */
using System.Collections;
using Nirvana;

namespace CALNORIX
{
    public class AudioPlayer
    {
        private readonly IAudioPlayer player;

        public AudioPlayer(IAudioPlayer player)
        {
            this.player = player;
        }

        public bool IsPlaying
        {
            get { return player != null && player.IsPlaying; }
        }

        public void Stop()
        {
            if (player != null)
            {
                player.Stop();
            }
        }

        /// <summary>Yields frames until the sound is over.</summary>
        public IEnumerator WaitFinish()
        {
            while (IsPlaying)
            {
                yield return null;
            }
        }
    }
}
