using System.Windows;

namespace WaveCallKey
{
  public partial class App : Application
  {
  }
}
