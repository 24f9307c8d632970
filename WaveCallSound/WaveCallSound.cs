/*
 * Plays telephone-keypad sounds from WAV files embedded in the assembly. The static constructor
 * builds one SoundPlayer per key (0–9, * and #) from a manifest resource stream and starts loading
 * each in the background. The string extension walks a number and plays each character in turn and
 * in full; the char extension maps one key to its player; the private helper picks blocking or
 * non-blocking playback.
 */
using System.IO;
using System.Media;
using System.Reflection;



namespace WaveCall
{
    public static class WaveCallSound
    {
        /// <summary>
        /// One player per key, created once in the static constructor and reused for every playback
        /// of that key.
        /// </summary>
        static SoundPlayer 按键音0, 按键音1, 按键音2, 按键音3, 按键音4, 按键音5, 按键音6, 按键音7, 按键音8, 按键音9, 按键音星号, 按键音井号;

        /// <summary>
        /// Returns null if no resource has exactly this name, so a renamed or moved WAV file shows
        /// up only when its player is used.
        /// </summary>
        static Stream 获取程序集嵌入资源流(string 资源名称)
        {
            var assembly = typeof(WaveCallSound).Assembly;
            return assembly.GetManifestResourceStream(资源名称);
        }

        static WaveCallSound()
        {
            按键音0 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.0.wav"));
            按键音0.LoadAsync();
            按键音1 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.1.wav"));
            按键音1.LoadAsync();
            按键音2 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.2.wav"));
            按键音2.LoadAsync();
            按键音3 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.3.wav"));
            按键音3.LoadAsync();
            按键音4 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.4.wav"));
            按键音4.LoadAsync();
            按键音5 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.5.wav"));
            按键音5.LoadAsync();
            按键音6 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.6.wav"));
            按键音6.LoadAsync();
            按键音7 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.7.wav"));
            按键音7.LoadAsync();
            按键音8 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.8.wav"));
            按键音8.LoadAsync();
            按键音9 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.9.wav"));
            按键音9.LoadAsync();
            按键音星号 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.星号.wav"));
            按键音星号.LoadAsync();
            按键音井号 = new SoundPlayer(获取程序集嵌入资源流("WaveCallSound.Wave.井号.wav"));
            按键音井号.LoadAsync();
        }

        public static void 播放(this string 号码)
        {
            // Each key plays synchronously, so the tones follow one another instead of
            // overlapping; a null string throws here.
            foreach (var ch in 号码)
            {
                播放(ch, true);
            }
        }

        public static void 播放(this char 按键码, bool 同步)
        {
            // Characters other than 0–9, * and # match no case and play nothing, so "138-0" sounds
            // 1, 3, 8, 0.
            switch (按键码)
            {
                case '0': 播放(按键音0, 同步); break;
                case '1': 播放(按键音1, 同步); break;
                case '2': 播放(按键音2, 同步); break;
                case '3': 播放(按键音3, 同步); break;
                case '4': 播放(按键音4, 同步); break;
                case '5': 播放(按键音5, 同步); break;
                case '6': 播放(按键音6, 同步); break;
                case '7': 播放(按键音7, 同步); break;
                case '8': 播放(按键音8, 同步); break;
                case '9': 播放(按键音9, 同步); break;
                case '*': 播放(按键音星号, 同步); break;
                case '#': 播放(按键音井号, 同步); break;
            }
        }

        static void 播放(this SoundPlayer 播放器, bool 同步)
        {
            // PlaySync blocks until the sound ends; Play returns at once and plays in the
            // background.
            if (同步)
                播放器.PlaySync();
            else
                播放器.Play();
        }
    }
}
