/*
 * Mirrors Unity log messages into two UI Text fields, one with zero-padded line numbers and one
 * with the messages, through a single static instance set by Initialize. Log appends an entry to
 * _logs, then rebuilds both texts from the newest entries whose message lengths stay under
 * MAX_CHAR. It also flags that the scrollbar should be reset to 0 on its next change. Initialize
 * must run before Log, since messages that arrive while no instance is set are dropped.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
	public class Console : MoonshotsMonoBehaviour
	{
		/// <summary>
		/// Cap on the total message characters shown; older entries beyond it stay in _logs but are
		/// no longer displayed.
		/// </summary>
		private const int MAX_CHAR = 10000;

		private static int _lineCount;
		private static Console _instance;

		[SerializeField] private Text _text;
		[SerializeField] private Text _lineNumber;
		[SerializeField] private Scrollbar _scrollbar;

		public class Logs
		{
			public string LinesText;
			public string Text;
		}

		private readonly List<Logs> _logs = new List<Logs>();

		private bool _needAutomaticScrollDown;

		public void Initialize()
		{
			_instance = this;
			Clear();
			
			// Removing the handler first keeps a repeated Initialize from subscribing HandleLog
			// twice.
			Application.logMessageReceived -= HandleLog;
			Application.logMessageReceived += HandleLog;
		}

		private void OnDestroy()
		{
			// Only the registered instance unhooks the handler and clears the static, so
			// destroying another Console leaves the active one working.
			if (_instance != this)
				return;

			Application.logMessageReceived -= HandleLog;
			_instance = null;
		}

		private static void HandleLog( string logString, string stackTrace, LogType type )
		{
			Log(type + " : " + logString);
		}

		private static void Clear()
		{
			_lineCount = 0;
			_instance._lineNumber.text = string.Empty;
			_instance._text.text = string.Empty;
			Log("Console is ready!");
		}

		public static void Log( string message )
		{
			message = message.Trim();

			// Messages logged before a console instance is initialized are dropped.
			if (_instance == null)
				return;

			Logs logs = new Logs();
			_instance._logs.Add(logs);

			_lineCount++;
			// Every entry after the first starts with a newline, and the number is padded to three
			// digits, so 7 becomes 007.
			logs.LinesText = ( _lineCount > 1 ? Environment.NewLine : string.Empty ) + _lineCount.ToString("D3");
			// Adds one newline per extra line in the message so the number column stays aligned; a
			// message containing two '\n' adds two.
			for (int i = 0; i < message.Split('\n').Length - 1; i++)
			{
				logs.LinesText += Environment.NewLine;
			}
			logs.Text = ( _lineCount > 1 ? Environment.NewLine : string.Empty ) + message;
			_instance._needAutomaticScrollDown = true;

			_instance._lineNumber.text = string.Empty;
			_instance._text.text = string.Empty;

			int elemToRemove = 0;
			int cumul = 0;
			// Sums Text lengths from the newest entry back and skips everything up to the first
			// entry that would reach the cap. With MAX_CHAR 10000 and newest lengths 6000, 3000
			// and 2000, the sum 9000 + 2000 fails, so only the last two entries are shown.
			for (int index = _instance._logs.Count - 1; index >= 0; index--)
			{
				if (cumul + _instance._logs[index].Text.Length < MAX_CHAR)
				{
					cumul += _instance._logs[index].Text.Length;
				}
				else
				{
					elemToRemove = index+1;
					break;
				}
			}

			for (int i = elemToRemove; i < _instance._logs.Count; i++)
			{
				Logs logInfos = _instance._logs[i];
				_instance._lineNumber.text += logInfos.LinesText;
				_instance._text.text += logInfos.Text;
			}
		}

		public void OnScrollbarValueChange()
		{
			// Acts only after a Log call set the flag, so manual scrolling is left alone until the
			// next message.
			if (!_instance._needAutomaticScrollDown)
				return;

			_needAutomaticScrollDown = false;
			_instance._scrollbar.value = 0;
		}
	}
}
