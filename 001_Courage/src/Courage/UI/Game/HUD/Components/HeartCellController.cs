/*
 * One HUD heart that shows either its full or its empty image; setting IsFull toggles both
 * GameObjects so that exactly one of them is active.
 */
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Game.HUD.Components
{
    public class HeartCellController : MGComponent
    {
        public Image ImgFull;
        public Image ImgEmpty;

        private bool _isFull;

        public bool IsFull
        {
            get { return _isFull; }
            set
            {
                _isFull = value;

                ImgFull.gameObject.SetActive(_isFull);
                ImgEmpty.gameObject.SetActive(!_isFull);
            }
        }
    }
}
