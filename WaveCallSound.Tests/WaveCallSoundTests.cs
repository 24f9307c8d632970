/*
 * Checks the dialing tones by playing them in a fresh application domain whose sound device writes
 * raw PCM to a temp file named by an environment variable, then decoding that file. 听到的按键 sets up
 * the file and the domain, waits for the players to load, runs the playback delegate, then unloads
 * the domain and scans the bytes in 200-sample windows. In each window, Goertzel energy picks the
 * row and column tones, which map into 键盘.
 */
using System;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Threading;
using Xunit;

namespace WaveCall.Tests
{
    // 在 stubs/asound.conf 这块替身声卡上播放, 再从它写下的原始 PCM 里按双音多频认出听到的按键.
    // 每个 SoundPlayer 的设备在播放器终结时才把声音写进文件, 所以在新应用程序域里播放, 卸载后再听.
    public class WaveCallSoundTests
    {
        const string 键盘 = "123456789*0#";
        static readonly double[] 行频 = { 697, 770, 852, 941 }, 列频 = { 1209, 1336, 1477 };

        [Fact]
        public void 拨号播放每个按键音并跳过非按键字符()
        {
            // The delegate runs inside the new domain, so it reads the number from domain data.
            // The dash is not a key, and sorting puts '#' before the digits.
            Assert.Equal("#15", 听到的按键(() => ((string)AppDomain.CurrentDomain.GetData("号码")).播放(), "1-5#"));
        }

        [Fact]
        public void 每个按键不等待播放出的都是它自己的音()
        {
            foreach (var 键 in 键盘)
                Assert.Equal(键.ToString(), 听到的按键(() =>
                {
                    ((string)AppDomain.CurrentDomain.GetData("号码"))[0].播放(false);
                    // Called with false, the play returns without waiting, so the sleep keeps the
                    // domain alive while the tone plays.
                    Thread.Sleep(500);
                }, 键.ToString()));
        }

        static string 听到的按键(CrossAppDomainDelegate 播放, string 号码)
        {
            var 文件 = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("WAVECALL_PCM", 文件);
            var 域 = AppDomain.CreateDomain("播放", null, AppDomain.CurrentDomain.SetupInformation);
            域.SetData("号码", 号码);
            域.DoCallBack(等待载入);
            域.DoCallBack(播放);
            AppDomain.Unload(域);
            var 字节 = File.ReadAllBytes(文件);
            File.Delete(文件);
            var 听到 = "";
            var 上一键 = ' ';
            // Each 400-byte window holds 200 16-bit samples, and a trailing partial window is
            // ignored.
            for (int 起点 = 0; 起点 + 400 <= 字节.Length; 起点 += 400)
            {
                var 行 = 最强(字节, 起点, 行频);
                // Below the energy threshold the window counts as silence. Otherwise, row 941
                // (index 3) with column 1477 (index 2) gives 键盘[11], which is '#'.
                var 键 = 能量(字节, 起点, 行频[行]) > 1e10 ? 键盘[行 * 3 + 最强(字节, 起点, 列频)] : ' ';
                // 跨两个音的窗口可能认错, 连续两个窗口认出同一键才算听到.
                if (键 != ' ' && 键 == 上一键 && !听到.EndsWith(键.ToString()))
                    听到 += 键;
                上一键 = 键;
            }
            // 各键的声音按播放器终结的次序落进文件, 所以只比较听到了哪些键.
            return string.Concat(听到.OrderBy(键 => 键));
        }

        // Mono 的 SoundPlayer 在 LoadAsync 未完成时播放会再载入一次, 两次载入争读同一资源流就会失声, 所以先等十二个播放器载入完.
        static void 等待载入()
        {
            var 播放器 = typeof(WaveCallSound).GetFields(BindingFlags.NonPublic | BindingFlags.Static).Select(字段 => (SoundPlayer)字段.GetValue(null));
            while (!播放器.All(某个 => 某个.IsLoadCompleted))
                Thread.Sleep(10);
        }

        static int 最强(byte[] 字节, int 起点, double[] 频率)
        {
            return Enumerable.Range(0, 频率.Length).OrderByDescending(i => 能量(字节, 起点, 频率[i])).First();
        }

        // Goertzel 算法: 200 个 8000 Hz 采样里某一频率的能量.
        static double 能量(byte[] 字节, int 起点, double 频率)
        {
            // The coefficient 2cos(2πf/8000) tunes the recurrence to f at an 8000 Hz sample rate,
            // and the returned value is the squared magnitude at that frequency.
            double 系数 = 2 * Math.Cos(2 * Math.PI * 频率 / 8000), 前一 = 0, 前二 = 0;
            for (int i = 0; i < 200; i++)
            {
                var 当前 = BitConverter.ToInt16(字节, 起点 + 2 * i) + 系数 * 前一 - 前二;
                前二 = 前一;
                前一 = 当前;
            }
            return 前一 * 前一 + 前二 * 前二 - 系数 * 前一 * 前二;
        }
    }
}
