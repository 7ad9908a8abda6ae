// Stand-in for the pocket PC sound library SoundPPCLibray, which cannot be had here:
// the named sounds, loaded from WAV files, and the player that the program plays them through.
using System;
using System.Collections;
using System.IO;

namespace SoundPPCLibray
{
    public class SoundStorage : IDisposable
    {
        public static SoundPlayer SoundPlayer;
        Hashtable sounds = new Hashtable();

        // A bare file name is found in the program's own folder. The flag has no effect here.
        public void AddSound(string name, string file, bool flag)
        {
            sounds[name] = new MySound(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)));
        }

        public MySound this[string name] { get { return (MySound)sounds[name]; } }

        public void Dispose()
        {
            sounds.Clear();
        }
    }
}
