/*
 * Makes sure a DebugPanel singleton exists when diagnostics start and keeps a reference to it, so
 * release can destroy that panel's game object. It does nothing per update and shows an empty
 * string.
 */
using System.Diagnostics;
using SyroLio.Core;
using SyroLio.UI.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SyroLio.Debugs
{
	public sealed class DebugPanelAttribute : DiagnosticAttribute
	{
		DebugPanel _panel;

		public override void OnStart()
		{
			if (null == MonoSingleton<DebugPanel>.Instance)
			{
				MonoSingleton<DebugPanel>.Initialize();
			}
			_panel = MonoSingleton<DebugPanel>.Instance;
		}

		public override void OnUpdate()
		{
		}

		public override void OnRelease()
		{
			if (null != _panel)
			{
				MonoBehaviour.Destroy(_panel.gameObject);
			}
		}

		public override string ToString()
		{
			return string.Empty;
		}
	}
}
