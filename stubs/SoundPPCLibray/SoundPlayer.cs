// Stand-in for the pocket PC sound library SoundPPCLibray, which cannot be had here:
// plays a sound once, without waiting, through System.Media.SoundPlayer.
using System;
using System.IO;

namespace SoundPPCLibray
{
    public class SoundPlayer : IDisposable
    {
        public bool Mute;
        System.Media.SoundPlayer player;

        public void Play(MySound sound)
        {
            Play(sound, false);
        }

        // A null sound plays nothing. The flag has no effect here.
        public void Play(MySound sound, bool flag)
        {
            if (Mute || sound == null)
                return;
            // A player for each sound: Mono's plays of one player share its device, and overlap.
            player = new System.Media.SoundPlayer(new MemoryStream(sound.data));
            player.Play();
        }

        public void Dispose()
        {
            if (player != null)
                player.Stop();
        }
    }
}
