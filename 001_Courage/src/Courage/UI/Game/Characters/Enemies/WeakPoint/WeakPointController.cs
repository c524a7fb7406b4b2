/*
 * A damageable UI marker whose glow, heptagram, rings and health-bar images show how much health
 * has been lost, run by a small state machine of Idle, RecievingDamage and Sleep. Init refills
 * health and makes the images transparent. PlayShowAnim fades them in and, when the fade
 * completes, makes the point interactable and enters Idle, where the glow pulses and the heptagram
 * and bar spin. RecieveDamage subtracts health, switches to RecievingDamage and schedules a return
 * to Idle 1.5 seconds after the latest hit; a killing blow marks the point dead, puts it to Sleep,
 * which hides it, and raises OnDie. Separately, a loop of delayed calls fades the whole canvas
 * group out and back in, and hits are rejected while it is switched off.
 */
using System;
using DG.Tweening;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.Characters.Enemies.WeakPoint
{
	public class WeakPointController : MGComponent
	{
		/// <summary>
		/// Raised from ApplyDamage when a hit brings Health to zero or below, after the Sleep state
		/// has started the hide fade.
		/// </summary>
		public event Action<WeakPointController> OnDie;

		/// <summary>
		/// _state starts at Null, in which OnUpdate neither spins nor eases the views; it leaves
		/// Null when the show fade completes and applies Idle.
		/// </summary>
		public enum EStateType
		{
			Null = 0,
			Idle,
			RecievingDamage,
			Sleep
		}

		/// <summary>
		/// Set true only when the show fade completes and false at the start of PlayHideAnim;
		/// RecieveDamage drops hits while it is false.
		/// </summary>
		[HideInInspector] public bool IsInteractable;

		/// <summary>
		/// Counts down from MaxHealth and is never clamped. The loss fraction 1 - Health /
		/// MaxHealth drives bar fill and the minimum alphas.
		/// </summary>
		[HideInInspector] public float Health;
		[HideInInspector] public float MaxHealth;

		/// <summary>
		/// Set by a killing blow and checked by PlayShowAnim, so a dead point is not shown again.
		/// </summary>
		[HideInInspector] public bool IsDead;

		[SerializeField] Image _glow;
		[SerializeField] Image _heptagram;
		[SerializeField] Image _rings;

		[SerializeField] Image _healthBar;
		[SerializeField] Image _fullSymbolsHealthBar;
		[SerializeField] Image _fadeSymbolsHealthBar;
		/// <summary>
		/// Their alpha is the floor for the health-driven alpha. For example, with a default alpha
		/// of 0.3, health 80 of 100 gives max(0.3, 0.2) = 0.3, and health 20 of 100 gives 0.8.
		/// </summary>
		Color _glowDefaultColor;
		Color _heptagramDefaultColor;
		Color _ringsDefaultColor;

		[SerializeField] CanvasGroup _canvasGroup;

		[SerializeField] ParticleSystem[] _particleSystems;

		EStateType _state;

		/// <summary>
		/// A hit sets this request, and OnUpdate clears it at the end of every frame. The previous
		/// frame's value is kept so that the particles are switched only when the request changes.
		/// </summary>
		bool _canStartParticles;
		bool _prevCanStartParticlesOnUpdate;

		/// <summary>
		/// Stored so that a new hit can cancel the pending return to Idle and so that the release
		/// code can stop the tweens.
		/// </summary>
		Tween _idleStateAfterDamageDelayedCall;
		Tween _glowFadeTween;
		Tween _canvasGroupFadeTween;

		Tween _canvasGroupAnimLooperTween;

		protected override void OnAwake()
		{
			base.OnAwake();

			// These are copies of the configured colours, so SetViewsNotVisible zeroing the
			// images' alpha later does not change the floors.
			_glowDefaultColor = _glow.color;
			_heptagramDefaultColor = _heptagram.color;
			_ringsDefaultColor = _rings.color;

			// A random start delay of 0 to 2 seconds keeps the hide and show loops of several weak
			// points out of step. It is kept as the looper, so release kills it too.
			_canvasGroupAnimLooperTween = DOVirtual.DelayedCall(UnityEngine.Random.Range(0.0F, 2.0F), () => { PlayHideAndShowCanvasAnimInLoop(); });
		}

		/// <summary>
		/// Refills health and zeroes every image alpha, so a following PlayShowAnim fades in from
		/// transparent; it leaves IsDead and the state as they are.
		/// </summary>
		public void Init(float maxHealth)
		{
			MaxHealth = maxHealth;
			Health = MaxHealth;

			SetViewsNotVisible();
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			// Each step of the show and hide loop stores its next delayed call in this field, so
			// killing it stops the loop at whichever step is pending.
			if (_canvasGroupAnimLooperTween != null)
			{
				_canvasGroupAnimLooperTween.Kill();
			}

			if (_canvasGroup != null)
			{
				_canvasGroupFadeTween.Kill();
			}
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			switch (_state)
			{
				// The heptagram turns at +30 degrees per second and the health bar at -30, so they
				// spin in opposite directions.
				case EStateType.Idle:

					_heptagram.transform.Rotate(Vector3.forward, 30.0F * Time.deltaTime);
					_healthBar.transform.Rotate(Vector3.forward, -30.0F * Time.deltaTime);

					break;

				// Each frame closes 5 × deltaTime of the remaining angle toward zero; at 60 fps
				// that is 1/12 of the gap. LerpAngle takes the short way round 360 degrees.
				case EStateType.RecievingDamage:

					_heptagram.transform.eulerAngles = new Vector3(
						_heptagram.transform.eulerAngles.x,
						_heptagram.transform.eulerAngles.y,
						Mathf.LerpAngle(_heptagram.transform.eulerAngles.z, 0.0F, 5.0F * Time.deltaTime)
					);

					_healthBar.transform.eulerAngles = new Vector3(
						_healthBar.transform.eulerAngles.x,
						_healthBar.transform.eulerAngles.y,
						Mathf.LerpAngle(_healthBar.transform.eulerAngles.z, 0.0F, 5.0F * Time.deltaTime)
					);

					// The fill and alphas follow Health only in this state, so damage shows during
					// the hit phase and Idle keeps the last values.
					UpdateHealthDependedViews();

					break;
			}

			// Runs in every state, so both symbol bars always match the health bar's rotation.
			_fullSymbolsHealthBar.transform.rotation = _healthBar.transform.rotation;
			_fadeSymbolsHealthBar.transform.rotation = _fullSymbolsHealthBar.transform.rotation;

			// Play or Stop is called once per change. A hit plays the particles on the next
			// update, and the first update without a new hit stops them.
			if (_canStartParticles != _prevCanStartParticlesOnUpdate)
			{
				StartParticles(_canStartParticles);
			}
			_prevCanStartParticlesOnUpdate = _canStartParticles;

			// NOTE: Этот флаг может быть выставлен единожды, в конце апдейта его придется снять.
			_canStartParticles = false;
		}

		void SetViewsNotVisible()
		{
			_glow.color = _glow.color.GetColorWith_SetA(0.0F);
			_heptagram.color = _heptagram.color.GetColorWith_SetA(0.0F);
			_rings.color = _rings.color.GetColorWith_SetA(0.0F);
			_healthBar.color = _healthBar.color.GetColorWith_SetA(0.0F);
			_fullSymbolsHealthBar.color = _fullSymbolsHealthBar.color.GetColorWith_SetA(0.0F);
			_fadeSymbolsHealthBar.color = _fadeSymbolsHealthBar.color.GetColorWith_SetA(0.0F);
		}

		void UpdateHealthDependedViews()
		{
			UpdateBarsViews();

			// Each alpha is the larger of its default alpha and the loss fraction, so the marker
			// brightens as health drops.
			_glow.color = _glow.color.GetColorWith_SetA(Mathf.Max(_glowDefaultColor.a, 1.0F - Health / MaxHealth));
			_heptagram.color = _heptagram.color.GetColorWith_SetA(Mathf.Max(_heptagramDefaultColor.a, 1.0F - Health / MaxHealth));
			_rings.color = _rings.color.GetColorWith_SetA(Mathf.Max(_ringsDefaultColor.a, 1.0F - Health / MaxHealth));
		}

		void UpdateBarsViews()
		{
			// Fill grows as health drops; for example, 25 of 100 health left gives a fill of 0.75.
			_healthBar.fillAmount = 1.0F - Health / MaxHealth;
			_fullSymbolsHealthBar.fillAmount = 1.0F - Health / MaxHealth;
		}

		void ApplyState(EStateType state)
		{
			_state = state;

			switch (_state)
			{
				case EStateType.Idle:

					PlayGlowFadeInAnim();

					break;

				case EStateType.RecievingDamage:

					// Stops the Idle pulse so that it does not fight the per-frame alpha writes of
					// UpdateHealthDependedViews.
					if (_glowFadeTween != null && _glowFadeTween.IsPlaying())
					{
						_glowFadeTween.Kill();
					}

					break;

				case EStateType.Sleep:

					PlayHideAnim();

					break;
			}
		}

		/// <summary>
		/// The pulse rises by 0.25 over 0.25–0.35 s, then falls back to the health-driven alpha
		/// over 1.0–1.4 s. Each leg starts the other only while the state is still Idle, so leaving
		/// Idle ends the cycle after the current leg.
		/// </summary>
		void PlayGlowFadeInAnim()
		{
			_glowFadeTween = _glow.DOFade(_glow.color.a + 0.25F, UnityEngine.Random.Range(0.25F, 0.35F)).OnComplete(() =>
			{
				if (_state == EStateType.Idle)
				{
					PlayGlowFadeOutAnim();
				}
			});
		}

		void PlayGlowFadeOutAnim()
		{
			_glowFadeTween = _glow.DOFade(Mathf.Max(_glowDefaultColor.a, 1.0F - Health / MaxHealth), UnityEngine.Random.Range(1.0F, 1.4F)).OnComplete(() =>
			{
				if (_state == EStateType.Idle)
				{
					PlayGlowFadeInAnim();
				}
			});
		}

		/// <summary>
		/// Each hit kills the pending return to Idle and schedules a new one, so hits at t = 0 and
		/// t = 1 give Idle at t = 2.5. The second Sleep check catches a killing blow from this same
		/// hit.
		/// </summary>
		public void RecieveDamage(float damage)
		{
			if (!IsInteractable)
			{
				return;
			}

			if (!_canvasGroup.interactable)
			{
				return;
			}

			if (_state == EStateType.Sleep)
			{
				return;
			}

			ApplyDamage(damage);

			if (_idleStateAfterDamageDelayedCall != null && _idleStateAfterDamageDelayedCall.IsPlaying())
			{
				_idleStateAfterDamageDelayedCall.Kill();
			}

			if (_state == EStateType.Sleep)
			{
				return;
			}

			_canStartParticles = true;

			ApplyState(EStateType.RecievingDamage);
			_idleStateAfterDamageDelayedCall = DOVirtual.DelayedCall(1.5F, () =>
			{
				if (_state == EStateType.RecievingDamage)
				{
					ApplyState(EStateType.Idle);
				}
			});
		}

		/// <summary>
		/// Restores only health and bar fill; the glow, heptagram and ring alphas, IsDead and the
		/// state are left unchanged.
		/// </summary>
		public void ReviveHealth()
		{
			Health = MaxHealth;
			UpdateBarsViews();
		}

		/// <summary>
		/// Health may go negative. Reaching zero or below sets IsDead, applies Sleep, which starts
		/// the hide fade, and then raises OnDie.
		/// </summary>
		void ApplyDamage(float damage)
		{
			Health -= damage;
			if (Health <= 0.0F)
			{
				IsDead = true;
				ApplyState(EStateType.Sleep);
				this.OnDie.SafeInvoke(this);
			}
		}

		/// <summary>
		/// All fades take 0.4 s. The point becomes interactable and enters Idle only when the last
		/// symbol-bar fade completes, not when the show starts.
		/// </summary>
		public void PlayShowAnim()
		{
			if (IsDead)
			{
				return;
			}

			float fadeShowAnimDuration = 0.4F;

			_glowFadeTween = _glow.DOFade(Mathf.Max(_glowDefaultColor.a, 1.0F - Health / MaxHealth), fadeShowAnimDuration);
			_heptagram.DOFade(Mathf.Max(_heptagramDefaultColor.a, 1.0F - Health / MaxHealth), fadeShowAnimDuration);
			_rings.DOFade(Mathf.Max(_ringsDefaultColor.a, 1.0F - Health / MaxHealth), fadeShowAnimDuration);

			_healthBar.DOFade(1.0F, fadeShowAnimDuration);
			_fullSymbolsHealthBar.DOFade(1.0F, fadeShowAnimDuration);
			_fadeSymbolsHealthBar.DOFade(1.0F, fadeShowAnimDuration)
				.OnComplete(() =>
				{
					IsInteractable = true;
					ApplyState(EStateType.Idle);
				});
		}

		/// <summary>
		/// Clears IsInteractable before the fade, so hits are rejected for the whole 0.5 s hide; it
		/// is also reached through Sleep.
		/// </summary>
		public void PlayHideAnim()
		{
			IsInteractable = false;

			if (_glowFadeTween != null && _glowFadeTween.IsPlaying())
			{
				_glowFadeTween.Kill();
			}

			float fadeHideAnimDuration = 0.5F;

			_glowFadeTween = _glow.DOFade(0.0F, fadeHideAnimDuration);
			_heptagram.DOFade(0.0F, fadeHideAnimDuration);
			_rings.DOFade(0.0F, fadeHideAnimDuration);

			_healthBar.DOFade(0.0F, fadeHideAnimDuration);
			_fullSymbolsHealthBar.DOFade(0.0F, fadeHideAnimDuration);
			// Kills a running show fade, whose completion would make the point interactable again.
			_fadeSymbolsHealthBar.DOKill();
			_fadeSymbolsHealthBar.DOFade(0.0F, fadeHideAnimDuration);
		}

		/// <summary>
		/// Waits 1.5–2.5 s, hides the canvas over 0.4 s, waits another 1.5–2.5 s, shows it over 0.4
		/// s and then calls itself. Every pending call goes into _canvasGroupAnimLooperTween.
		/// </summary>
		public void PlayHideAndShowCanvasAnimInLoop()
		{
			float singleEventLoopFadeDuration = 0.4F;
			float delayBetweenShowAndHide_Min = 1.5F;
			float delayBetweenShowAndHide_Max = 2.5F;

			_canvasGroupAnimLooperTween = DOVirtual.DelayedCall(UnityEngine.Random.Range(delayBetweenShowAndHide_Min, delayBetweenShowAndHide_Max), () =>
			{
				PlayHideCanvasAnim(singleEventLoopFadeDuration);

				_canvasGroupAnimLooperTween = DOVirtual.DelayedCall(UnityEngine.Random.Range(delayBetweenShowAndHide_Min, delayBetweenShowAndHide_Max), () =>
				{
					PlayShowCanvasAnim(singleEventLoopFadeDuration);
					PlayHideAndShowCanvasAnimInLoop();
				});
			});
		}

		/// <summary>
		/// The canvas interactable flag changes at the start of each fade, so RecieveDamage rejects
		/// hits from the start of a hide until the start of the next show.
		/// </summary>
		public void PlayShowCanvasAnim(float animDuration)
		{
			_canvasGroup.interactable = true;
			_canvasGroupFadeTween = _canvasGroup.DOFade(1.0F, animDuration);
		}

		public void PlayHideCanvasAnim(float animDuration)
		{
			_canvasGroup.interactable = false;
			_canvasGroupFadeTween = _canvasGroup.DOFade(0.0F, animDuration);
		}

		void StartParticles(bool isStart)
		{
			foreach (ParticleSystem p in _particleSystems)
			{
				if (isStart)
				{
					p.Play();
				}
				else
				{
					p.Stop();
				}
			}
		}
	}
}
