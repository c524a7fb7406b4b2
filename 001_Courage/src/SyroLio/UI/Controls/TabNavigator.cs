/*
 * Shows one view from a serialized list at a time, activating its GameObject and deactivating all
 * the others. The selected index is clamped to the list and applied when it changes and once at
 * start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyroLio.UI.Controls
{
    public sealed class TabNavigator : MGComponent
    {
        [SerializeField]
        private List<MonoBehaviour> _views;

        private int _selectedIndex;

        public List<MonoBehaviour> Views
        {
            get { return _views; }
        }

        /// <summary>
        /// Acts only when the raw value differs from the stored index, then clamps it: 7 with three
        /// views becomes 2, and setting 7 again applies view 2 again.
        /// </summary>
        public int SelecedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex != value)
                {
                    _selectedIndex = Math.Min(value, _views.Count - 1);
                    _selectedIndex = Math.Max(0, _selectedIndex);
                    ShowSelectedView();
                }
            }
        }

        /// <summary>
        /// A view that isn't in the list is ignored.
        /// </summary>
        public void SelectView(MonoBehaviour view)
        {
            var index = _views.IndexOf(view);
            if (index >= 0)
            {
                SelecedIndex = index;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            ShowSelectedView();
        }

        private void ShowSelectedView()
        {
            if (_selectedIndex >= 0 && _selectedIndex < _views.Count)
            {
                ShowView(_views[_selectedIndex]);
            }
        }

        /// <summary>
        /// Views are matched by reference, so every other list entry is deactivated.
        /// </summary>
        private void ShowView(MonoBehaviour selectedView)
        {
            foreach (var view in _views)
            {
                view.gameObject.SetActive(view == selectedView);
            }
        }
    }
}
