/*
 * Hosts an interactive script console whose state lives in a ConsoleContent instance, which the
 * constructor sets as the DataContext. Button clicks push input into that model or call its
 * input-scrolling methods, then return focus to the input box and scroll the output to the end.
 * The executor and config path arrive through public setters, and unloading the control closes the
 * model's environment.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.CustomControls
{
	/// <summary>
	/// Interaction logic for LuaConsole.xaml
	/// </summary>
	public partial class LuaConsole : UserControl
	{
		/// <summary>
		/// Handlers use this field directly, while the two setters reach the same object through
		/// DataContext.
		/// </summary>
		private ConsoleContent _dc = new ConsoleContent();

		public LuaConsole()
		{
			InitializeComponent();
			this.DataContext = _dc;
			this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
			this.Unloaded += new RoutedEventHandler(MainWindow_Unloaded);
		}

		public void SetScriptExecutor(ILuaScriptExecutor executor)
		{
			(this.DataContext as ConsoleContent).SetScriptExecutor(executor);
		}

		public void SetConfigPath(string configPath)
		{
			(this.DataContext as ConsoleContent).ConfigPath = configPath;
		}

		/// <summary>
		/// The handlers are attached each time the control loads. Any earlier attachment is
		/// removed first, so each click runs once even after the control is loaded again.
		/// </summary>
		private void MainWindow_Loaded(object sender, RoutedEventArgs e)
		{
			SubmitButton.Click -= new RoutedEventHandler(SubmitButton_Click);
			UpButton.Click -= new RoutedEventHandler(UpButton_Click);
			DownButton.Click -= new RoutedEventHandler(DownButton_Click);
			LuaHelpButton.Click -= new RoutedEventHandler(LuaHelpButton_Click);
			SubmitButton.Click += new RoutedEventHandler(SubmitButton_Click);
			UpButton.Click += new RoutedEventHandler(UpButton_Click);
			DownButton.Click += new RoutedEventHandler(DownButton_Click);
			LuaHelpButton.Click += new RoutedEventHandler(LuaHelpButton_Click);
			InputBlock.Focus();
		}

		private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
		{
			_dc.CloseEnvironment();
		}

		private void SubmitButton_Click(object sender, RoutedEventArgs e)
		{
			// The text box contents are copied into the model first so that RunCommand works on
			// what the user typed.
			_dc.ConsoleInput = InputBlock.Text;
			_dc.RunCommand();
			InputBlock.Focus();
			Scroller.ScrollToBottom();
		}

		private void UpButton_Click(object sender, RoutedEventArgs e)
		{
			_dc.ScrollInputUp();
			InputBlock.Focus();
			Scroller.ScrollToBottom();
		}

		private void DownButton_Click(object sender, RoutedEventArgs e)
		{
			_dc.ScrollInputDown();
			InputBlock.Focus();
			Scroller.ScrollToBottom();
		}

		private void LuaHelpButton_Click(object sender, RoutedEventArgs e)
		{
			// UseShellExecute is set so the shell opens the address with its default handler;
			// without it Process.Start treats the string as an executable path.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://docs.example/scripting/lua-console")) { UseShellExecute = true });

		}
	}
}
