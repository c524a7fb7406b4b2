/*
 * Shows level progress as a linear fill bar with three sectors and a boss icon picked by world
 * type. Init clears the fill and sets the icon, and StartUpdateViewAnimation tweens the fill to
 * the fraction for the given round.
 */
using Courage.Enums.Game;
using DG.Tweening;
using SyroLio.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.HUD.Components
{
    [Serializable]
    public class WorldTypeToSpritePair
    {
        public EWorldType WorldType;
        public Sprite Sprite;
    }

    public class LevelProgressIndicatorController : MGComponent
    {
        private const int kSectorsCount = 3;

        [SerializeField] private Image _imgBossSymbol;
        [SerializeField] private Image _imgFillLine;
        [SerializeField] private List<WorldTypeToSpritePair> _worldTypeToSpritePairs;

        Tween _fillLineAmountTween;

        public void Init(EWorldType worldType)
        {
            if (_fillLineAmountTween != null && _fillLineAmountTween.IsPlaying())
            {
                _fillLineAmountTween.Kill();
            }

            _imgFillLine.fillAmount = 0f;

            // Find returns null when no pair matches worldType, and reading .Sprite then throws
            // NullReferenceException.
            _imgBossSymbol.sprite = _worldTypeToSpritePairs.Find((WorldTypeToSpritePair pair) => { return pair.WorldType == worldType; }).Sprite;
        }

        public void StartUpdateViewAnimation(float roundIndex, float time)
        {
            if (_fillLineAmountTween != null && _fillLineAmountTween.IsPlaying())
            {
                _fillLineAmountTween.Kill();
            }

            // Clamped float division: round 2 fills 2/3 ≈ 0.67, and rounds 3 and above fill 1.
            _fillLineAmountTween = _imgFillLine.DOFillAmount(Mathf.Min(roundIndex, kSectorsCount) / kSectorsCount, time).SetEase(Ease.Linear);
        }
    }
}
