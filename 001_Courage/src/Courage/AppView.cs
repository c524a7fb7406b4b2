/*
 * Shows and hides a full-screen black fader image, either at once or by tweening its alpha. Every
 * path except the animated hide first kills the tweens already running on the image.
 */
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage
{
	public sealed class AppView : MGComponent {
		public Image ImgBlackForegroundFader;
		
		public static AppView Instance {
			get { return MonoSingleton <AppController > .Instance.View; }
		}
		
		public void InstantlyShowBlackForegroundFader() {
			ImgBlackForegroundFader.DOKill(false);
			ImgBlackForegroundFader.gameObject.SetActive(true);
			ImgBlackForegroundFader.color = ImgBlackForegroundFader.color.GetColorWith_SetA(1f);
		}
		
		public void InstantlyHideBlackForegroundFader() {
			ImgBlackForegroundFader.DOKill(false);
			ImgBlackForegroundFader.gameObject.SetActive(false);
			ImgBlackForegroundFader.color = ImgBlackForegroundFader.color.GetColorWith_SetA(0f);
		}
		
		public Tweener AnimatedShowBlackForegroundFader() {
			// A running hide is stopped first, so its OnComplete cannot deactivate the image.
			ImgBlackForegroundFader.DOKill(false);
			ImgBlackForegroundFader.gameObject.SetActive(true);
			// SetUpdate(true) makes this one-second fade ignore Time.timeScale, so it still
			// completes while the game is paused.
			return ImgBlackForegroundFader.DOFade(1f, 1f).SetUpdate(true);
		}
		
		public Tweener AnimatedHideBlackForegroundFader() {
			// The image is deactivated only when this 1.5-second fade completes; killing the tween
			// without completing it leaves the image active.
			return ImgBlackForegroundFader.DOFade(0f, 1.5f).OnComplete(() => {
				ImgBlackForegroundFader.gameObject.SetActive(false);
			});
		}
	}
}
