/*
 * A keypad control: a click handler sends the first character of the clicked button's content
 * through the 按键事件 event. The constructor subscribes the panel itself, so while 按键发音 is true each
 * key press is also passed to WaveCall.WaveCallSound.播放. Setting 按键发音 raises PropertyChanged for
 * bindings.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace WaveCallKey
{
  public partial class WaveCallKeyPanel : UserControl, INotifyPropertyChanged
  {
    private bool _按键发音;
    private 按键代理 _按键事件;
    private PropertyChangedEventHandler _propertyChanged;

    public WaveCallKeyPanel()
    {
      this.InitializeComponent();
      // This subscription means the private delegate is never null, so Button_Click can invoke it
      // without a null check.
      this.按键事件 += this.WaveCallKeyPanel_按键事件;
    }

    private void WaveCallKeyPanel_按键事件(char 按键码)
    {
      if (!this.按键发音)
        return;
      WaveCall.WaveCallSound.播放(按键码, false);
    }

    [Category("行为")]
    [DefaultValue(false)]
    [Description("指示案件时是否发出声音")]
    public bool 按键发音
    {
      get => this._按键发音;
      set
      {
        this._按键发音 = value;
        this.OnPropertyChanged(nameof (按键发音));
      }
    }

    public event 按键代理 按键事件
    {
      // Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls can't
      // lose a handler.
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        this._按键事件 += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        this._按键事件 -= value;
      }
    }

    protected void OnPropertyChanged(string name)
    {
      // Copying to a local keeps a concurrent unsubscribe from nulling the field between the check
      // and the call.
      PropertyChangedEventHandler propertyChanged = this._propertyChanged;
      if (propertyChanged == null)
        return;
      propertyChanged(this, new PropertyChangedEventArgs(name));
    }

    public event PropertyChangedEventHandler PropertyChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        this._propertyChanged += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        this._propertyChanged -= value;
      }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // Content "7" sends '7'; the content must be non-empty, or indexing [0] throws.
      this._按键事件((sender as Button).Content.ToString()[0]);
    }

    public delegate void 按键代理(char 按键码);
  }
}
