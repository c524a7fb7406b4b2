/*
 * Holds the static and saved configs. Instance reads it from the controller singleton, so it is
 * null until a model is applied, and Load recreates both configs.
 */
using SyroLio.Core;
using UnityEngine;
using Courage.Configs;

namespace Courage {
	public sealed class AppModel : Observable {
        public static readonly string ClienVersion = string.Empty; 
		public StaticConfigs StaticConfigs;
		public SavableConfigs SavableConfigs;
		public int ClienDataVersion = 1;

	    public static AppModel Instance {
	        get { return MonoSingleton<AppController>.Instance.Model; }
        }

		public void Load() {
			StaticConfigs = new StaticConfigs();
			SavableConfigs = new SavableConfigs();
		}
	}
}
