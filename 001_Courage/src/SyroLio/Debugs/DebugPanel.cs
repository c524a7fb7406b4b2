/*
 * An in-game debug overlay that cycles through hidden, helper-buttons and full-console states with
 * a small button in the bottom-left corner. Unity log messages reach LogCallback, which appends
 * them to a console buffer and copies messages tagged [Out] or [In] into a separate protocol
 * buffer; warnings and errors recolor the toggle button. Each OnGUI call draws the toggle, then
 * either the helper buttons or one page of the console, which splits the log into 100-row pages.
 * The log subscription is added in OnStart and removed in OnReleaseResources.
 */
using System;
using System.Reflection;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace SyroLio.Debugs
{
	[CustomInitializedMono]
	public class DebugPanel : MonoSingleton<DebugPanel>
	{
		/// <summary>
		/// Order matters: OnGUI advances State with ++, so the values run Deactivate, ShowHelpers,
		/// Activate and then wrap back.
		/// </summary>
		public enum DebugPanelState
		{
			Deactivate,
			ShowHelpers,
			Activate
		}

		/// <summary>
		/// Paging state for one text buffer: the whole text, the page shown, its scroll position,
		/// and a flag that makes the next draw jump to the last page. Width and Height read the
		/// screen size on every access.
		/// </summary>
		class ConsoleParams
		{
			public Vector2 Scroll;
			public int Page;
			public string Log;
			public bool NeedMoveToEnd;

			public ConsoleParams()
			{
				NeedMoveToEnd = true;
				Page = 0;
				Log = string.Empty;
			}

			public float Width { get { return Screen.width; } }
			public float Height { get { return Screen.height; } }
		}

		/// <summary>
		/// Used as the number of rows per console page and also subtracted from the screen width
		/// for the panel box.
		/// </summary>
		const int kMaxCountLogSymbols = 100;

		DebugPanelState _state;
		GUIStyle _buttonStyle;

		ConsoleParams _console;
		/// <summary>
		/// Only collects [Out] and [In] lines; it is not drawn as a console here, only appended to
		/// the Copy and Send log text.
		/// </summary>
		ConsoleParams _protocol;

		string _message = string.Empty;

		public DebugPanel()
		{
			_console = new ConsoleParams();
			_protocol = new ConsoleParams();
		}

		protected override void OnStart()
		{
			base.OnStart();
			Application.logMessageReceived += LogCallback;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			Application.logMessageReceived -= LogCallback;
		}

		/// <summary>
		/// The blocker is shown on entering Activate and hidden on leaving it, so setting the same
		/// state again changes nothing there. Every set also makes the console jump to its last
		/// page on the next draw.
		/// </summary>
		public DebugPanelState State
		{
			get { return _state; }

			set
			{
				if (_state == DebugPanelState.Activate && value != DebugPanelState.Activate)
				{
					UIManager.HideBlocker();
				}
				if (_state != DebugPanelState.Activate && value == DebugPanelState.Activate)
				{
					UIManager.ShowBlocker(true);
				}

				_state = value;

				_console.NeedMoveToEnd = true;
			}
		}

		/// <summary>
		/// Built lazily on the first OnGUI call, which is where GUI.skin is read.
		/// </summary>
		GUIStyle GetButtonStyle()
		{
			if (_buttonStyle == null)
			{
				_buttonStyle = new GUIStyle(GUI.skin.button);
				_buttonStyle.fontSize = 20;
			}
			return _buttonStyle;
		}

		/// <summary>
		/// Until the style exists, reads return white and writes are dropped, so a color set by a
		/// log before the first OnGUI call is lost.
		/// </summary>
		Color ButtonColor
		{
			get { return _buttonStyle == null ? Color.white : _buttonStyle.normal.textColor; }

			set
			{
				if (_buttonStyle != null)
				{
					_buttonStyle.normal.textColor = value;
					_buttonStyle.active.textColor = value;
					_buttonStyle.focused.textColor = value;
					_buttonStyle.hover.textColor = value;
				}
			}
		}

		void OnGUI()
		{
			var origBackgroundColor = GUI.backgroundColor;
			// Clear background so only the button's colored text shows; the original color is
			// restored before anything else is drawn.
			GUI.backgroundColor = Color.clear;
			var sizeFactor = 0.05f;
			// Sized from the screen height: on a 1000-pixel-high screen the button is 100 wide and
			// 60 high, at y 940.
			if (GUI.Button(new Rect(0, Screen.height - Screen.height * sizeFactor * 1.2f, Screen.height * sizeFactor * 2, Screen.height * sizeFactor * 1.2f),  "...", GetButtonStyle()))
			{
			    var previousState = State;
				// The increment goes through the setter, so from Activate it first becomes the
				// out-of-range value 3, which hides the blocker, and is then reset to Deactivate,
				// which changes nothing more.
				State++;
				if (previousState >= DebugPanelState.Activate)
				{
					State = DebugPanelState.Deactivate;
				}
			}

			GUI.backgroundColor = origBackgroundColor;

			if (State == DebugPanelState.ShowHelpers)
			{
				DrawHelpers ();
				return;
			}

			if (State != DebugPanelState.Activate)
			{
				return;
			}

			var width = Screen.width;
			var height = Screen.height;

			GUI.Box(new Rect(50, 40, width - kMaxCountLogSymbols, height - 50), "Debug Panel");

			GUILayout.BeginArea(new Rect(60, 60, width - 120, height - 200));
			GUILayout.BeginHorizontal();

			GUILayout.EndHorizontal();

			GUILayout.EndArea();

			DrawConsole(_console);
		}

		/// <summary>
		/// Turns a line tagged " [Out]:" or " [In]:" into a timestamped protocol entry; other
		/// messages are dropped. For example "Net [Out]: ping" splits on "]:" into "Net [Out" and "
		/// ping", giving the fixed prefix, the time and "[Out]: ping". Only the text between the
		/// first and any second "]:" is kept.
		/// </summary>
		public void LogInOut(string message)
		{
			var str = message;
			if (str.Contains(" [Out]:") || str.Contains(" [In]:"))
			{
				var parts = str.Split(new string[] { "]:" }, StringSplitOptions.None);
				var direction = str.Contains(" [Out]:") ? "[Out]:": "[In]:";
				str = string.Format("LazerTag {0} {1}{2}", DateUtils.ToHHmmssFFF(DateTime.Now), direction, parts[1]);

				_protocol.Log += str + "\n";
			}
		}

		/// <summary>
		/// Plain logs go to the console and, when tagged, to the protocol the same way LogInOut
		/// formats them. Other types also keep the stack trace, skip one known serialization-layout
		/// message, and recolor the toggle button.
		/// </summary>
		void LogCallback(string condition, string stackTrace, LogType type)
		{
			// Auto-follow stays on only if the reader was on the last page before this log, so
			// browsing earlier pages is not interrupted by new logs.
			_console.NeedMoveToEnd |= _console.Page == SplitByCountRows(_console.Log, kMaxCountLogSymbols).Length - 1;

            if (type == LogType.Log)
            {
				_console.Log += type.ToString() + ":\n" + condition + "\n";
				if (condition.Contains(" [Out]:") || condition.Contains(" [In]:"))
				{
					var parts = condition.Split(new string[] { "]:" }, StringSplitOptions.None);
					var direction = condition.Contains(" [Out]:") ? "[Out]:" : "[In]:";
					condition = string.Format("LazerTag {0} {1}{2}", DateUtils.ToHHmmssFFF(DateTime.Now), direction, parts[1]);
					
					_protocol.Log += condition + "\n";
				}
            }
			else
			{
				var sendLog = !condition.Contains("A script behaviour has a different serialization layout when loading.");
				if (sendLog)
				{
					_console.Log += type.ToString() + ":\n" + condition + "\n" + stackTrace + "\n";
				}
				// Red wins over yellow: a later warning cannot turn a red button yellow, and only
				// Clear sets it back to white.
				if (type == LogType.Warning && ButtonColor != Color.red) { ButtonColor = Color.yellow; }
				if (type != LogType.Log && type != LogType.Warning) { ButtonColor = Color.red; }
				if (sendLog)
				{
					SaveLogs();
				}
			}
		}

		/// <summary>
		/// Groups rows into pages of splitCountRows rows and returns at least one page. For example
		/// 250 rows at 100 per page give ceil(2.5) = 3 pages of 100, 100 and 50 rows. An empty
		/// string splits into one empty row, so one empty page.
		/// </summary>
		string[] SplitByCountRows(string strValue, int splitCountRows)
		{
			var rowsStr = strValue.Split('\n');
			var numberOfChunks = (int)Mathf.Ceil((float)rowsStr.Length / splitCountRows);
			numberOfChunks = Mathf.Max(1, numberOfChunks);
			var splitData = new string[numberOfChunks];

			for (int i = 0; i < numberOfChunks; ++i)
			{
				// Min keeps the last page from reading past the end of the row array.
				splitData[i] = string.Join("\n", rowsStr, i * splitCountRows, Mathf.Min(splitCountRows, rowsStr.Length - i * splitCountRows));
			}
			return splitData;
		}

		/// <summary>
		/// A pending NeedMoveToEnd is used up here. Page is then clamped because Clear can shrink
		/// the page count below the current page.
		/// </summary>
		void DrawConsole(ConsoleParams console)
		{
			GUILayout.BeginArea(new Rect(60, 80, console.Width - 120, console.Height - 100));

			console.Scroll = GUILayout.BeginScrollView(console.Scroll);

			var splitData = SplitByCountRows(console.Log, kMaxCountLogSymbols);

			if (console.NeedMoveToEnd)
			{
				console.NeedMoveToEnd = false;
				console.Page = splitData.Length - 1;
			}

			console.Page = Mathf.Clamp(console.Page, 0, splitData.Length - 1);

			GUILayout.Label(splitData[console.Page]);

			GUILayout.EndScrollView();

			GUILayout.EndArea();

			var btnWidth = 80f;
			var btnHeight = 60f;


			// Because of the short-circuit, Previous is drawn only while there is an earlier page,
			// and Next only while there is a later one.
			if (console.Page > 0 && GUI.Button(new Rect(console.Width - 160f, console.Height - 340f, btnWidth, btnHeight), "Previous"))
			{
				--console.Page;
			}
			if (console.Page < splitData.Length - 1 && GUI.Button(new Rect(console.Width - 160f, console.Height - 240f, btnWidth, btnHeight), "Next"))
			{
				++console.Page;
			}
			// Empties only this console's buffer; the protocol log is kept.
			if (GUI.Button(new Rect(console.Width - 160, console.Height - 150, btnWidth, btnHeight), "Clear"))
			{
				ButtonColor = Color.white;
				console.Log = string.Empty;
			}

			if (GUI.Button(new Rect(console.Width - 160, console.Height - 70, btnWidth, btnHeight), "Copy"))
			{
				// Writes the clipboard through the public GUIUtility.systemCopyBuffer property
				// via reflection; the copy holds console and protocol logs together.
				Type guiUtilityType = typeof(GUIUtility);
				var text = console.Log + "\n\nProtocol\n" + _protocol.Log;
				PropertyInfo sysCopyBufferProperty = guiUtilityType.GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.Public);
				sysCopyBufferProperty.SetValue(null, text, null);
				UniClipboard.GetText();
				SaveLogs();
				// Appended after the copy, so the note shows in the console but is not part of the
				// copied text.
				console.Log += "\nCopy success";
			}
		}

		public void SaveLogs()
		{

		}

		/// <summary>
		/// Lays helper controls out in columns of six from the bottom up: column = i / 6, row = i %
		/// 6 + 1. For example, on a 1000-pixel screen i = 7 gives column 1 at x = 200 + 10 = 210
		/// and row 2 at y = 1000 - 200 - 300 - 20 = 480.
		/// </summary>
		bool DrawButton(string message, int i)
		{
			var sizeFactor = 0.05f;

			var btnHeigth = Screen.height * sizeFactor * 2;
			var btnWidth = Screen.height * sizeFactor * 4;
			var margin = 10f;
			var yOffset = Screen.height * 0.3f;

			var x = Mathf.Floor(i / 6f) * btnWidth + margin * Mathf.Floor(i / 6f);
			i = i - Mathf.FloorToInt(i / 6f) * 6 + 1;

			return GUI.Button(new Rect(x, Screen.height - btnHeigth * i - yOffset - margin * i, btnWidth, btnHeigth), message);
		}

		/// <summary>
		/// Same slot as DrawButton, anchored at the slot's top, but 0.07 of the screen height tall
		/// instead of 0.1.
		/// </summary>
		bool DrawHalfSizedButton(string message, int i)
		{
			var sizeFactor = 0.05f;

			var btnHeigth = Screen.height * sizeFactor * 2;
			var btnHalfHeigth = Screen.height * sizeFactor * 1.4f;
			var btnWidth = Screen.height * sizeFactor * 4;
			var margin = 10f;
			var yOffset = Screen.height * 0.3f;

			var x = Mathf.Floor(i / 6f) * btnWidth + margin * Mathf.Floor(i / 6f);
			i = i - Mathf.FloorToInt(i / 6f) * 6 + 1;

			return GUI.Button(new Rect(x, Screen.height - btnHeigth * i - yOffset - margin * i, btnWidth, btnHalfHeigth), message);
		}

		/// <summary>
		/// A text field placed 0.065 of the screen height below the slot's top and 0.035 high. It
		/// returns the edited text, so the caller must store it back.
		/// </summary>
		string DrawLabel(string message, int i)
		{
			var sizeFactor = 0.05f;

			var btnHeigth = Screen.height * sizeFactor * 2;
			var btnHalfHeigth = Screen.height * sizeFactor * 0.7f;
			var btnWidth = Screen.height * sizeFactor * 4;
			var margin = 10f;
			var yOffset = Screen.height * 0.3f;

			var x = Mathf.Floor(i / 6f) * btnWidth + margin * Mathf.Floor(i / 6f);
			i = i - Mathf.FloorToInt(i / 6f) * 6 + 1;

			return GUI.TextField(new Rect(x, Screen.height - btnHeigth * i - yOffset - margin * i + Screen.height * sizeFactor * 1.3f, btnWidth, btnHalfHeigth), message);
		}

		void DrawHelpers()
		{
			// Each control takes the next layout slot, so the order here is the on-screen order,
			// filling the first column from the bottom up.
			var index = 0;

			if (DrawButton("Send log", index++))
			{
				OnSendLog ();
			}

			if (DrawButton("Destroy debug", index++))
			{
				// Besides removing the panel, this narrows MonoLog to the exceptions channel only.
				Destroy(gameObject);
				MonoLog.Channels.Clear ();
				MonoLog.Channels.Add (MonoLogChannel.Exceptions);
			}

			_message = DrawLabel(_message, index++);
		}

		/// <summary>
		/// Opens a mailto link whose body holds the console log, the protocol log, the date and the
		/// build version. When the app model has no version, the current time is used in its place.
		/// </summary>
		void OnSendLog()
		{
			string mailto = "mailto:" + WWW.EscapeURL("debug.logs@studio.example");
			var buildVersion = !string.IsNullOrEmpty(Courage.AppModel.ClienVersion) ? Courage.AppModel.ClienVersion : DateTime.Now.ToString();
			// EscapeURL writes a space as '+', which mail clients show as is; a literal '+' comes out
			// as %2B, so each '+' left is a space.
			string subject = WWW.EscapeURL("Logs " + buildVersion).Replace("+", "%20");
			string body = WWW.EscapeURL(_console.Log + "\n\nProtocol\n" + _protocol.Log + "\n\n" + "Date:" + DateTime.Now + "\n" + "Version:" + buildVersion).Replace("+", "%20");
			string url = mailto + "?subject=" + subject + "&" + "body=" + body + "&attachment=";
			Application.OpenURL(url);
		}

		/// <summary>
		/// Pads a single digit with a leading zero: 7 gives "07", 12 stays "12".
		/// </summary>
		static string FormatDigit(int value)
		{
			return string.Format("{0}{1}", value >= 10 ? string.Empty : "0", value);
		}
	}
}
