// Stand-in for the pocket PC sound library SoundPPCLibray, which cannot be had here:
// one loaded sound, the bytes of its WAV file.
namespace SoundPPCLibray
{
    public class MySound
    {
        internal readonly byte[] data;
        internal MySound(byte[] data)
        {
            this.data = data;
        }
    }
}
