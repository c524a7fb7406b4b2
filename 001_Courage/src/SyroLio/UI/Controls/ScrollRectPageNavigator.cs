/*
 * Turns a ScrollRect into a paged scroller that rests its content on whole pages along one axis.
 * Page size, page count and content offset set the content length and the pointer travel needed to
 * change page. A drag records its start point and page, and on release the drag length picks a
 * target page. MoveToPage then sets the content position directly or tweens it with iTween,
 * writing each step back through OnUpdateValue while LateUpdate recounts PageNumber from the
 * position. Rows are placed on the content at their page slot with AddPageObjectToScoll.
 */
using System;
using SyroLio.Extentions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SyroLio.UI.Controls
{
    [RequireComponent(typeof(ScrollRect))]
    public sealed class ScrollRectPageNavigator : MGComponent, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Raised by MoveToPage on every call, even when the page is unchanged, and by
        /// UpdatePageNumber only when the recounted page differs from the previous one.
        /// </summary>
        public event Action<ScrollRectPageNavigator> Changed;

        public event Action<ScrollRectPageNavigator> NavigateStart;

        public event Action<ScrollRectPageNavigator> NavigateFinish;

        private enum NavigationType
        {
            Horizontal,
            Vertical
        }


        [SerializeField]
        private NavigationType _navigationType;

        [SerializeField]
        private float _movingScrollTime = 0.6f;

        [SerializeField]
        private iTween.EaseType _movingScrollAnimType = iTween.EaseType.easeOutBack;

        /// <summary>
        /// Divides the page size to get the pointer travel per page: with a page size of 800 and a
        /// coefficient of 8, each 100 units of drag moves one page.
        /// </summary>
        [SerializeField]
        private float _scrollSensitivityCoeff = 8;

        /// <summary>
        /// When false, a release only snaps to a page while on the first or last page; otherwise
        /// the content stays where the drag left it.
        /// </summary>
        [SerializeField]
        private bool _isUsePagePositioning = true;

        /// <summary>
        /// Set by a drag start and by each tween step so LateUpdate keeps recounting the page; only
        /// a drag end clears it.
        /// </summary>
        private bool _needToUpdatePageNumber;
        private ScrollRect _area;

        [SerializeField]
        private float _pageSize;

        [SerializeField]
        private int _totalPages;

        [SerializeField]
        private Vector2 _contentOffset;


        private Vector2 _startDragPosition;
        private int _pageNumberInDragStarting;

        private float _pageNavigatorSensitivity;

        [SerializeField]
        private int _startingPage;

        /// <summary>
        /// Fetched lazily so the setters below work even if they run before OnStart.
        /// </summary>
        private ScrollRect Area
        {
            get
            {
                if (_area == null)
                {
                    _area = GetComponent<ScrollRect>();
                }

                return _area;
            }
        }

        public int PageNumber { get; private set; }

        public float PageSize
        {
            private get { return _pageSize; }
            set
            {
                _pageSize = value;
                CalculateDimenstions();
            }
        }

        public int TotalPages
        {
            private get { return _totalPages; }
            set
            {
                _totalPages = value;
                CalculateDimenstions();
            }
        }

        public Vector2 ContentOffset
        {
            get { return _contentOffset; }
            set
            {
                _contentOffset = value;
                CalculateDimenstions();
            }
        }

        /// <summary>
        /// +1 for vertical and -1 for horizontal, because later pages sit lower (GetPagePosition
        /// subtracts in y) but further right (it adds in x), so the content must move up or left to
        /// reach them.
        /// </summary>
        private float _navigationDirection
        {
            get { return _navigationType == NavigationType.Vertical ? 1f : -1f; }
        }

        /// <summary>
        /// Example: horizontal, page size 800, page 2 gives -1600.
        /// </summary>
        private float _targetScrollPosition
        {
            get { return _pageSize*PageNumber*_navigationDirection; }
        }

        /// <summary>
        /// Reads and writes only the content's anchored coordinate on the active axis and keeps the
        /// other one.
        /// </summary>
        private float _scrollPosition
        {
            get
            {
                if (_navigationType == NavigationType.Vertical)
                {
                    return Area.content.anchoredPosition.y;
                }

                return Area.content.anchoredPosition.x;
            }

            set
            {
                if (_navigationType == NavigationType.Vertical)
                {
                    Area.content.anchoredPosition = new Vector2(Area.content.anchoredPosition.x, value);
                }
                else
                {
                    Area.content.anchoredPosition = new Vector2(value, Area.content.anchoredPosition.y);
                }
            }
        }

        /// <summary>
        /// Locks scrolling to the chosen axis and turns off inertia and elastic bounds so only this
        /// component sets the resting position, then sizes the content and jumps to _startingPage
        /// without animation.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            Area.horizontal = _navigationType == NavigationType.Horizontal;
            Area.vertical = _navigationType == NavigationType.Vertical;
            Area.inertia = false;
            Area.movementType = ScrollRect.MovementType.Unrestricted;
            CalculateDimenstions();
            MoveToPage(_startingPage, false);
        }

        /// <summary>
        /// The content length is TotalPages + 1 pages minus the offset on the active axis: 5 pages
        /// of 800 with an x offset of 100 give a width of 4700. The drag sensitivity and the page
        /// number are then recomputed from the new values.
        /// </summary>
        private void CalculateDimenstions()
        {
            if (_navigationType == NavigationType.Vertical)
            {
                Area.content.sizeDelta = new Vector2(Area.content.sizeDelta.x,
                    ((TotalPages + 1)*_pageSize) - ContentOffset.y);
            }
            else
            {
                Area.content.sizeDelta = new Vector2(((TotalPages + 1)*_pageSize) - ContentOffset.x,
                    Area.content.sizeDelta.y);
            }

            _pageNavigatorSensitivity = PageSize/_scrollSensitivityCoeff;
            UpdatePageNumber();
        }

        private void UpdatePageNumber()
        {
            var oldNumber = PageNumber;

            // Example: horizontal position -1650 with page size 800 gives 1650 / 800 = 2.06, which
            // rounds to page 2 and is then clamped to the last page.
            PageNumber = Mathf.RoundToInt((_navigationDirection*_scrollPosition)/_pageSize);
            PageNumber = Mathf.Clamp(PageNumber, 0, TotalPages - 1);

            if (oldNumber != PageNumber && Changed != null)
            {
                Changed.Invoke(this);
            }
        }

        /// <summary>
        /// Runs after the frame's drag or tween has moved the content, so the recount sees the
        /// final position.
        /// </summary>
        private void LateUpdate()
        {
            if (_needToUpdatePageNumber)
            {
                UpdatePageNumber();
            }
        }

        private void OnUpdateValue(float value)
        {
            _scrollPosition = value;
            _needToUpdatePageNumber = true;
        }

        /// <summary>
        /// Horizontal slots count from minus half the content width: with width 4700, page size 800
        /// and x offset 100, page 1 sits at -2350 + 800 + 100 = -1450. Vertical slots count down
        /// from plus half the height.
        /// </summary>
        private Vector2 GetPagePosition(int pageNumber)
        {
            if (_navigationType == NavigationType.Horizontal)
            {
                return new Vector2((-Area.content.sizeDelta.x/2) + ((_pageSize*pageNumber) + ContentOffset.x),
                    ContentOffset.y);
            }
            return new Vector2(ContentOffset.x, (Area.content.sizeDelta.y/2) - (_pageSize*pageNumber) + ContentOffset.y);
        }

        /// <summary>
        /// The pointer delta is divided by the sensitivity and truncated toward zero. Dragging left
        /// or up raises the page: with a sensitivity of 100, a drag from x 500 to 260 gives -2.4,
        /// so the page goes up by 2. A drag under one step keeps the start page and the content
        /// snaps back; MoveToPage clamps the result.
        /// </summary>
        private void CalculateTargetPageNumberByDragLength(Vector2 endDragPoint)
        {
            var targetPageNumber = _pageNumberInDragStarting;
            if (_navigationType == NavigationType.Horizontal)
            {
                targetPageNumber -= (int) ((endDragPoint.x - _startDragPosition.x)/_pageNavigatorSensitivity);
            }
            else if (_navigationType == NavigationType.Vertical)
            {
                targetPageNumber += (int) ((endDragPoint.y - _startDragPosition.y)/_pageNavigatorSensitivity);
            }

            MoveToPage(targetPageNumber, true);
        }

        /// <summary>
        /// The row keeps its local values on reparenting, and its slot depends on the current
        /// content size, so PageSize and TotalPages should be set first.
        /// </summary>
        public void AddPageObjectToScoll(int pageNumber, RectTransform row)
        {
            row.SetParent(Area.content, false);
            row.anchoredPosition = GetPagePosition(pageNumber);
        }

        /// <summary>
        /// Stops any running tween on this object so two tweens don't fight, and sets PageNumber
        /// before the animation starts, so listeners already see the target page.
        /// </summary>
        public void MoveToPage(int pageNumber, bool withAnim)
        {
            pageNumber = Mathf.Clamp(pageNumber, 0, TotalPages - 1);
            iTween.Stop(gameObject);

            PageNumber = pageNumber;

            if (withAnim)
            {
                gameObject.ValueTo(_scrollPosition, _targetScrollPosition, _movingScrollAnimType, _movingScrollTime,
                    0f, OnUpdateValue, null, false);
            }
            else
            {
                _scrollPosition = _targetScrollPosition;
            }

            ActionUtils.SafeInvoke(Changed, this);
        }


        public void OnEndDrag(PointerEventData eventData)
        {
            _needToUpdatePageNumber = false;
            // Without page positioning, only the ends snap, which pulls content that was dragged
            // past either end back onto a page.
            if (_isUsePagePositioning || PageNumber == 0 || PageNumber == TotalPages - 1)
            {
                CalculateTargetPageNumberByDragLength(eventData.position);
            }
			
            if(NavigateFinish != null){
                NavigateFinish.Invoke(this);
            }
        }

        /// <summary>
        /// Stopping the tween lets a new drag take over mid-animation, and the start page comes
        /// from the last recount.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            iTween.Stop(gameObject);
            _needToUpdatePageNumber = true;
            _startDragPosition = eventData.position;
            _pageNumberInDragStarting = PageNumber;
			
            if(NavigateStart != null){
                NavigateStart.Invoke(this);
            }
        }
    }
}
