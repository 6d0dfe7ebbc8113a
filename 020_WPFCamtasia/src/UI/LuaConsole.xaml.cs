/*
 * Code-behind for a Lua console view. It owns one ConsoleContent as its data context and passes it
 * a script executor and a config path from the host. Once loaded, it hooks keyboard handlers:
 * Enter runs the typed text through ConsoleContent, and Up/Down step through input history. After
 * each of these it scrolls output to the bottom and refocuses input. Unloading closes the console
 * environment.
 */
using System.Windows;
using System.Windows.Input;
using InteropDependencies;
using ILuaScriptExecutor = WPFCommonFiles.Interfaces.ILuaScriptExecutor;

namespace WPFCamtasia.UI;

public partial class LuaConsole
{
	private readonly ConsoleContent _dc = new ConsoleContent();

	public LuaConsole()
	{
		InitializeComponent();
		// SetScriptExecutor and SetConfigPath reach this object through DataContext rather than
		// _dc, so they expect DataContext to still hold a ConsoleContent.
		DataContext = _dc;

		Loaded += MainWindow_Loaded;
		Unloaded += MainWindow_Unloaded;
	}
		
	public void SetScriptExecutor(ILuaScriptExecutor executor)
	{
		(DataContext as ConsoleContent).SetScriptExecutor(executor);
	}

	public void SetConfigPath(string configPath)
	{
		(DataContext as ConsoleContent).ConfigPath = configPath;
	}

	private void MainWindow_Loaded(object sender, RoutedEventArgs e)
	{
		// Removing before adding keeps each handler attached exactly once if Loaded fires again,
		// for example after the control is re-parented.
		LuaHelpButton.Click -= LuaHelpButton_Click;
		LuaHelpButton.Click += LuaHelpButton_Click;

		// Set up event handlers for user input
		InputBlock.KeyDown -= InputBlock_KeyDown;
		InputBlock.KeyDown += InputBlock_KeyDown;
		InputBlock.PreviewKeyDown -= InputBlock_PreviewKeyDown;
		InputBlock.PreviewKeyDown += InputBlock_PreviewKeyDown;

		InputBlock.Focus();
	}

	private void SubmitCommand()
	{
		// RunCommand works from ConsoleInput, so the box's text must be copied over first.
		_dc.ConsoleInput = InputBlock.Text;
		_dc.RunCommand();
		Scroller.ScrollToBottom();
		InputBlock.Focus();
	}

	private void InputBlock_PreviewKeyDown(object sender, KeyEventArgs e)
	{
		// The preview event sees the arrow keys before the TextBox handles them itself.
		if(e.Key == Key.Down) // down
		{
			MoveForwardInHistory();
			return; // must not mark as handled for the up or down arrow keys to work
			// in 'real' terminal
		}

		if(e.Key == Key.Up) // up
		{
			MoveBackInHistory();
		}
	}

	private void InputBlock_KeyDown(object sender, KeyEventArgs e)
	{
		if(e.Key == Key.Return || e.Key == Key.Enter) // these can be submit on this control
		{
			SubmitCommand();
		}
	}

	private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
	{
		_dc.CloseEnvironment();
	}

	private void MoveBackInHistory()
	{
		_dc.ScrollInputUp();
		Scroller.ScrollToBottom();
		InputBlock.Focus();
	}

	private void MoveForwardInHistory()
	{
		_dc.ScrollInputDown();
		Scroller.ScrollToBottom();
		InputBlock.Focus();
	}

	private void LuaHelpButton_Click(object sender, RoutedEventArgs e)
	{
		// UseShellExecute is required for a web address to open in the default browser instead of
		// being started as an executable.
		System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://github.com/ObsaDex/CamtasiaWin/wiki/Camtasia-Lua-Scripting")) { UseShellExecute = true });
	}
}
