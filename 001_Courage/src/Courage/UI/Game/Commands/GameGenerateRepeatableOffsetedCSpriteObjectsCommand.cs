/*
 * Keeps a continuous chain of CSprite objects laid end to end along the model's moving vector
 * across the camera's width. Start creates one default object. Each update drops objects outside
 * the camera horizontally, finds the new end objects, and extends the chain on both sides until
 * both camera edges are covered. If every object was removed, a new one is placed at the removed
 * position closest to the camera's X. After FinishCommandOnAllObjsDestroyed nothing is created and
 * the command finishes once the list empties.
 */
namespace Courage.UI.Game.Commands
{
    using Courage.UI.Components;
    using SyroLio.Utils;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class GameGenerateRepeatableOffsetedCSpriteObjectsCommand : GameCommand<object[], object>
    {
        #region Fields

        private bool _finishCommandOnAllObjsDestroyed;
        /// <summary>
        /// The removed position nearest the camera's X, used to reseed an empty chain. It is never
        /// reset, so a later removal replaces it only if that object is closer.
        /// </summary>
        private Vector3 _nearestLastRemovedObjPos;
        private Rect _cachedMainCameraRect;
        #endregion

        #region Properties

        /// <summary>
        /// The subclass owns the list; this class adds to it, removes from it and scans it.
        /// </summary>
        protected abstract List<CSprite> LstObjsContainer { get; }
        private Camera MainCamera
        {
            get { return View.MainCamera; }
        }
        public CSprite MostLeftActiveObj
        {
            get; private set;
        }
        public CSprite MostRightActiveObj
        {
            get; private set;
        }
        private Rect MainCameraRect
        {
            // Recomputed on each read; Update caches it once per frame.
            get { return CameraUtils.GetWorldCameraRect(MainCamera); }
        }
        #endregion

        #region Methods

        protected abstract CSprite InstantiateNewDefaultObj();
        protected abstract void DestroyObj(CSprite obj);

        protected override void Start()
        {
            base.Start();
            CreateDefaultObj();
        }

        protected override void Update()
        {
            base.Update();
            _cachedMainCameraRect = MainCameraRect;

            RemoveObjsWhichNotInCameraScope();

            if (_finishCommandOnAllObjsDestroyed == true)
            {
                FinishCommandIfAllObjsDestroyed();
            }

            if (!_finishCommandOnAllObjsDestroyed)
            {
                CreateNewObj();
            }
        }

        #region Create
        private CSprite CreateDefaultObj()
        {
            var obj = InstantiateNewDefaultObj();
            LstObjsContainer.Add(obj);
            // When this is the only object, both end references point to it.
            FindNewCornerActiveObjs();
            return obj;
        }

        private void CreateNewObj()
        {
            if (LstObjsContainer.Count == 0)
            {
                // Reseeding restores the chain near the camera before the ends are extended.
                var staircaseObj = CreateDefaultObj();
                staircaseObj.transform.position = _nearestLastRemovedObjPos;
            }
            CreateNewRightObj();
            CreateNewLeftObj();


        }

        private void CreateNewRightObj()
        {
            // The offset is the old object's pivot-to-right-edge distance plus the new one's
            // left-edge-to-pivot distance, so the edges meet. Example: old right edge 1 past its
            // pivot, new left edge 1 before its pivot gives an offset of 2. The event fires after
            // the recursion, so the farthest object reports first.
            if (MostRightActiveObj.RectArea.WorldRect.xMax < _cachedMainCameraRect.xMax)
            {
                CSprite obj = InstantiateNewDefaultObj();
                float offset = MostRightActiveObj.RectArea.WorldRect.xMax - MostRightActiveObj.transform.position.x -
                    (obj.RectArea.WorldRect.xMin - obj.transform.position.x);
                float projection = VectorUtils.ProjectXOffsetOnVector(offset, Model.MovingVector);
                obj.transform.position = MostRightActiveObj.transform.position + Model.MovingVector * projection;

                LstObjsContainer.Add(obj);
                MostRightActiveObj = obj;
                CreateNewRightObj();
                ActionUtils.SafeInvoke(OnMostRightObjCreate, obj);
            }
        }

        private void CreateNewLeftObj()
        {
            // Mirror of CreateNewRightObj: it steps backward along the moving vector until the
            // left edge passes the camera's xMin.
            if (MostLeftActiveObj.RectArea.WorldRect.xMin > _cachedMainCameraRect.xMin)
            {
                CSprite obj = InstantiateNewDefaultObj();
                float offset = MostLeftActiveObj.transform.position.x - MostLeftActiveObj.RectArea.WorldRect.xMin +
                    (obj.RectArea.WorldRect.xMax - obj.transform.position.x);
                float projection = VectorUtils.ProjectXOffsetOnVector(offset, Model.MovingVector);
                obj.transform.position = MostLeftActiveObj.transform.position - Model.MovingVector * projection;

                LstObjsContainer.Add(obj);
                MostLeftActiveObj = obj;
                CreateNewLeftObj();
                ActionUtils.SafeInvoke(OnMostLeftObjCreate, obj);
            }
        }

        #endregion

        private void RemoveObjsWhichNotInCameraScope()
        {
            List<CSprite> lstIdentifiedObjForRemove = new List<CSprite>();
            foreach (var obj in LstObjsContainer)
            {
                if (!CameraUtils.IsRectInHorizontalScopeOfOtherRect(obj.RectArea.WorldRect, _cachedMainCameraRect))
                {
                    lstIdentifiedObjForRemove.Add(obj);
                }
            }

            foreach (var obj in lstIdentifiedObjForRemove)
            {
                // check ir saved pos is nearest with MainCameraXPos
                if (Mathf.Abs(MainCamera.transform.position.x - obj.transform.position.x) < Mathf.Abs(MainCamera.transform.position.x - _nearestLastRemovedObjPos.x))
                {
                    _nearestLastRemovedObjPos = obj.transform.position;
                }

                LstObjsContainer.Remove(obj);
                DestroyObj(obj);
            }

            // Ends are recomputed only after removals; the create methods update their end
            // directly.
            if (lstIdentifiedObjForRemove.Count > 0)
            {
                FindNewCornerActiveObjs();
            }

        }

        /// <summary>
        /// Ends are chosen by pivot X, not by rect edges; on ties the earlier list entry is kept.
        /// </summary>
        private void FindNewCornerActiveObjs()
        {
            if (LstObjsContainer.Count == 0)
            {
                return;
            }

            MostLeftActiveObj = LstObjsContainer[0];
            MostRightActiveObj = LstObjsContainer[0];
            foreach (var obj in LstObjsContainer)
            {
                if (obj.transform.position.x < MostLeftActiveObj.transform.position.x)
                {
                    MostLeftActiveObj = obj;
                }
                if (obj.transform.position.x > MostRightActiveObj.transform.position.x)
                {
                    MostRightActiveObj = obj;
                }
            }
        }

        public void FinishCommandOnAllObjsDestroyed()
        {
            _finishCommandOnAllObjsDestroyed = true;

        }

        private void FinishCommandIfAllObjsDestroyed()
        {
            if (LstObjsContainer != null && LstObjsContainer.Count == 0)
            {
                FinishCommand();
                return;
            }

        }

        #endregion

        #region Delegates
        /// <summary>
        /// Raised after a new object becomes the left end; OnMostRightObjCreate does the same for
        /// the right end.
        /// </summary>
        public event Action<CSprite> OnMostLeftObjCreate;
        public event Action<CSprite> OnMostRightObjCreate;

        #endregion
    }
}
