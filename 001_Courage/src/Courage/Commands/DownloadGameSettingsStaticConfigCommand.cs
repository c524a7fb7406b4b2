/*
 * Downloads the game-settings static config as JSON by writing its fixed URL into the first
 * argument before the base command starts, overwriting any caller value.
 */
using Courage.Configs;
using SyroLio.Core;
using UnityEngine;
using DG.Tweening;

namespace Courage.Commands {
	public class DownloadGameSettingsStaticConfigCommand : DownloadObjectFromURLAsJsonCommand < GameSettingsStaticConfig > {
		const string kUrl = "https://configs.example/s/GameSettingsStaticConfig.json?dl=1";

		protected override void OnAwake(object[] args) {
			if(args.Length == 0) args = new object[1];
			args[0] = new ParamsClass(kUrl);
			base.OnAwake(args);
		}
	}
}
