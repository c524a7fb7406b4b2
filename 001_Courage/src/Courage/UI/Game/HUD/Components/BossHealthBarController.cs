/*
 * Shows the listened boss's health on a slider and fades the bar's red parts as health reaches or
 * leaves full and empty. While a boss is set, OnUpdate copies its PercentagedHealth into the
 * slider every frame and compares it with the last frame's value to detect crossings of 1 and 0.
 * ListenForBoss must run first, because it sets the boss and the name text; the show and hide
 * animations for the canvas group are separate.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using DG.Tweening;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.HUD.Components
{
    public class BossHealthBarController : MGComponent
    {
        

        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private Slider _healthBarSlider;
        [SerializeField] private Text _bossNameText;

        [SerializeField]
        private Image _redFilingPartBegining;
        [SerializeField]
        private Image _redFilingPartEnding;
        [SerializeField]
        private Image _redFilingPartEndingAditional;
        [SerializeField]
        private Image _redFill;

        Tween _myCanvasGroupFadeTween;

        private BossEnemyController _boss;
        /// <summary>
        /// Starts at 0, so a boss first read at full health counts as crossing both 0 and 1, and
        /// all four red images fade in.
        /// </summary>
        private float _prevHealthBarSlidervalue = 0;

        private float Health
        {
            get
            {
                return _boss.PercentagedHealth;
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            if(_boss != null)
            {
                // The edge checks below compare exactly with 1 and 0, so health must reach those
                // values exactly on the slider's scale.
                _healthBarSlider.value = Health;
                if (_prevHealthBarSlidervalue != _healthBarSlider.value)
                {
                    // Reaching exactly full fades both end parts in over 0.3 s; leaving full fades
                    // them out.
                    if (_prevHealthBarSlidervalue != 1 && _healthBarSlider.value == 1)
                    {
                        _redFilingPartEnding.DOFade(1f, 0.3f);
                        _redFilingPartEndingAditional.DOFade(1f, 0.3f);
                    }
                    if (_prevHealthBarSlidervalue == 1 && _healthBarSlider.value != 1)
                    {
                        _redFilingPartEnding.DOFade(0f, 0.3f);
                        _redFilingPartEndingAditional.DOFade(0f, 0.3f);
                    }
                    // Reaching exactly zero fades out the beginning part and the fill; rising
                    // above zero brings them back.
                    if (_prevHealthBarSlidervalue != 0 && _healthBarSlider.value == 0)
                    {
                        _redFilingPartBegining.DOFade(0f, 0.3f);
                        _redFill.DOFade(0f, 0.3f);
                    }
                    if (_prevHealthBarSlidervalue == 0 && _healthBarSlider.value != 0)
                    {
                        _redFilingPartBegining.DOFade(1f, 0.3f);
                        _redFill.DOFade(1f, 0.3f);
                    }
                }
                _prevHealthBarSlidervalue = _healthBarSlider.value;
            }
        }

        public void ListenForBoss(BossEnemyController boss)
        {
            _boss = boss;

            _bossNameText.text = _boss.Model.Name;
        }

        /// <summary>
        /// Stops the slider updates; the previous value is kept, so the next boss is compared with
        /// the last value shown.
        /// </summary>
        public void ClearListenedBoss()
        {
            _boss = null;
        }

        public void Hide()
        {
            // Killing a running fade first keeps it from moving alpha again after it is set to 0.
            if (_myCanvasGroupFadeTween != null && _myCanvasGroupFadeTween.IsPlaying())
            {
                _myCanvasGroupFadeTween.Kill();
            }

            _canvasGroup.alpha = 0f;
        }

        public void StartShowAnimation()
        {
            // Stored so Hide can cancel it.
            _myCanvasGroupFadeTween = _canvasGroup.DOFade(1f, 1f);
        }

        public void StartHideAnimation()
        {
            _myCanvasGroupFadeTween = _canvasGroup.DOFade(0f, 1f);
        }
        
    }
}
