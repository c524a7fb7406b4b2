/*
 * Keeps a row of objects spawned just past the camera's right edge. Each is placed on a line
 * through the girl's stairs position along the moving vector, at a random height. An X creation
 * cursor advances past each new object plus an offset, and objects keep being created, recursively
 * within one frame, while the cursor lies left of the camera's right edge. Each update first
 * removes objects outside the camera horizontally or queued for delayed removal; removing one
 * beyond the right edge pulls the cursor back. After FinishCommandOnAllObjsDestroyed, spawning
 * stops and the command finishes once the list is empty.
 */
namespace Courage.UI.Game.Commands
{
    using Courage.UI.Components;
    using SyroLio.Core;
    using SyroLio.Utils;
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<TObjController> :
        GameCommand<GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<TObjController>.ParamsClass, object>,
        ICreatorByXPosCursorCommand
        where TObjController : MonoBehaviour, IRectAreaHandler
    {
        #region Fields

        /// <summary>
        /// Set by FinishCommandOnAllObjsDestroyed. It stops spawning and makes each update test
        /// whether the list is empty.
        /// </summary>
        private bool _finishCommandOnAllObjsDestroyed;

        /// <summary>
        /// The last object created. When overlap isn't allowed, its right edge sets the next cursor
        /// position.
        /// </summary>
        protected TObjController MostRightActiveObj;
        protected List<TObjController> LstObjsContainer;
        /// <summary>
        /// Objects queued through DelayedRemoveObjFromList; they join the next update's removal
        /// pass.
        /// </summary>
        private List<TObjController> _lstObjsForDelayedRemove;

        private float _firstSpawnPosX;
        /// <summary>
        /// World X where the next object's left edge is placed; public so other code can move it.
        /// </summary>
        private float _posXCreationCursor;

        private bool _firstSpawnWithNextObjXOffset;
        /// <summary>
        /// Captured once per update, so the whole removal pass tests against the same bounds.
        /// </summary>
        private Rect _cachedMainCameraRect;

        #endregion

        #region Properties

        protected abstract float NextObjXOffset { get; }
        private Camera MainCamera
        {
            get { return View.MainCamera; }
        }
        public float PosXCreationCursor
        {
            get { return _posXCreationCursor; }
            set { _posXCreationCursor = value; }
        }
        private Rect MainCameraRect
        {
            get { return View.MainCameraRect; }
        }

        /// <summary>
        /// When true, Bot and Top are fractions of the height from the stairs line to the camera
        /// top, so 0 to 1 spans it all. When false, they are world-unit offsets above the stairs
        /// line.
        /// </summary>
        protected virtual bool SpawnYPosByPercentagedDistance
        {
            get { return true; }
        }
        protected virtual float TopPointOfSpawningRange
        {
            get { return 1f; }
        }
        protected virtual float BotPointOfSpawningRange
        {
            get { return 0f; }
        }

        /// <summary>
        /// When true, the cursor jumps to the camera's right edge after a spawn instead of the
        /// object's right edge.
        /// </summary>
        protected virtual bool AllowToOverlayRectAreasByX
        {
            get { return false; }
        }
        protected virtual Vector3 GenerationMovingVector
        {
            get { return Model.MovingVector; }
        }

        #endregion

        #region Methods

        protected abstract TObjController InstantiateNewObj();
        protected abstract void DestroyObj(TObjController obj);

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);
            _firstSpawnPosX = Params.FirstSpawnPosX;
            _firstSpawnWithNextObjXOffset = Params.FirstSpawnWithNextObjXOffset;
            LstObjsContainer = new List<TObjController>();
            _lstObjsForDelayedRemove = new List<TObjController>();
            // The cursor starts at the given X, plus NextObjXOffset if requested, and the first
            // fill runs at once.
            _posXCreationCursor = _firstSpawnPosX;
            if (_firstSpawnWithNextObjXOffset)
            {
                _posXCreationCursor += NextObjXOffset;
            }

            if (!_finishCommandOnAllObjsDestroyed)
            {
                TryToCreateNewObjOnCursor();
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            _cachedMainCameraRect = MainCameraRect;

            // Removal runs before the finish test, so objects leaving this frame count toward the
            // empty check.
            RemoveObjsWhichNotInCameraScope();

            if (_finishCommandOnAllObjsDestroyed == true)
            {
                FinishCommandIfAllObjsDestroyed();
            }

            if (!_finishCommandOnAllObjsDestroyed)
            {
                TryToCreateNewObjOnCursor();
            }
        }

        protected virtual void OnObjectSpawned(TObjController obj) { }
        protected virtual void OnBeforeObjectDestroyedOutOfRightCameraEdge(TObjController obj) { }

        /// <summary>
        /// Recursion fills until the cursor reaches the camera's right edge. Example: xMax 10,
        /// cursor 6, objects 2 wide, offset 1, no overlap. The first object spans 6 to 8, so the
        /// cursor moves to 9. The second spans 9 to 11, so the cursor moves to 12, and filling
        /// stops.
        /// </summary>
        private void TryToCreateNewObjOnCursor()
        {
            if (_posXCreationCursor < MainCameraRect.xMax)
            {
                CreateNewRightObj();
                OnObjectSpawned(MostRightActiveObj);
                if (AllowToOverlayRectAreasByX)
                {
                    _posXCreationCursor = MainCameraRect.xMax;
                }
                else
                {
                    _posXCreationCursor = MostRightActiveObj.RectArea.WorldRect.xMax;
                }
                _posXCreationCursor += NextObjXOffset;

                TryToCreateNewObjOnCursor();
            }

        }

        private void CreateNewRightObj()
        {
            var obj = InstantiateNewObj();

            //calculate offset how much moving vector must be multiplayed to create new obj without gaps in X boud of camera
            float xOffset = -(obj.RectArea.WorldRect.xMin - obj.transform.position.x);
            float movingVectorXProj = VectorUtils.ProjectXOffsetOnVector(xOffset, GenerationMovingVector);

            //new spawning vector
            var girlPosReferencePoint = Controller.GirlPosOnStairs; //girl is a point which is alway of ShiftedY
            Vector3 intersectionPoint;
            // Intersects the line through the girl along the moving vector with the vertical line
            // at the cursor X. This gives the stairs height at the cursor.
            Math3d.LineLineIntersection(out intersectionPoint, girlPosReferencePoint, GenerationMovingVector,
                new Vector3(_posXCreationCursor, MainCameraRect.yMin, girlPosReferencePoint.z),
                new Vector3(_posXCreationCursor, MainCameraRect.yMin, girlPosReferencePoint.z) -
                new Vector3(_posXCreationCursor, MainCameraRect.yMax, girlPosReferencePoint.z));

            float yPosByRange;
            // Example, percentage mode: intersection y 2, camera yMax 6, Bot 0.5, Top 1 give a
            // random Y between 4 and 6.
            if (SpawnYPosByPercentagedDistance == true)
            {
                yPosByRange = UnityEngine.Random.Range(
                   intersectionPoint.y + (MainCameraRect.yMax - intersectionPoint.y) * BotPointOfSpawningRange,
                   intersectionPoint.y + (MainCameraRect.yMax - intersectionPoint.y) * TopPointOfSpawningRange);
            }
            else
            {
                yPosByRange = UnityEngine.Random.Range(
                   intersectionPoint.y + BotPointOfSpawningRange,
                   intersectionPoint.y + TopPointOfSpawningRange);
            }

            // The moving-vector shift also changes Y along the slope. The object's own z is kept.
            obj.transform.position = new Vector3(_posXCreationCursor, yPosByRange, obj.transform.position.z) +
                GenerationMovingVector * movingVectorXProj;

            LstObjsContainer.Add(obj);
            MostRightActiveObj = obj;
        }

        private void RemoveObjsWhichNotInCameraScope()
        {
            List<TObjController> lstIdentifiedObjForRemove = new List<TObjController>();
            foreach (var obj in LstObjsContainer)
            {
                // Objects Unity has destroyed compare equal to null. The null test comes first, so
                // a destroyed object's rect is never read.
                if (obj == null ||
                    !CameraUtils.IsRectInHorizontalScopeOfOtherRect(obj.RectArea.WorldRect, _cachedMainCameraRect))
                {
                    lstIdentifiedObjForRemove.Add(obj);
                }
            }

            // Delayed removals are merged without duplicates and the queue is emptied, so each is
            // removed once.
            foreach (var obj in _lstObjsForDelayedRemove)
            {
                if (!lstIdentifiedObjForRemove.Contains(obj))
                {
                    lstIdentifiedObjForRemove.Add(obj);
                }
            }
            _lstObjsForDelayedRemove.Clear();

            foreach (var obj in lstIdentifiedObjForRemove)
            {
                LstObjsContainer.Remove(obj);
                // An object removed beyond the right edge sends the cursor back to its left edge,
                // so that slot is refilled; the hook runs before destruction. Null entries skip
                // this but still go to DestroyObj.
                if (obj != null && obj.RectArea.WorldRect.xMin > _cachedMainCameraRect.xMax)
                {
                    _posXCreationCursor = obj.RectArea.WorldRect.xMin;
                    OnBeforeObjectDestroyedOutOfRightCameraEdge(obj);
                }
                DestroyObj(obj);
            }

        }

        /// <summary>
        /// Queues removal for the next update; duplicates are ignored.
        /// </summary>
        protected void DelayedRemoveObjFromList(TObjController obj)
        {
            if (!_lstObjsForDelayedRemove.Contains(obj))
            {
                _lstObjsForDelayedRemove.Add(obj);
            }
        }

        public virtual void FinishCommandOnAllObjsDestroyed()
        {
            _finishCommandOnAllObjsDestroyed = true;
        }

        private void FinishCommandIfAllObjsDestroyed()
        {
            // The command finishes only when the list is empty.
            if (LstObjsContainer != null && LstObjsContainer.Count == 0)
            {
                FinishCommand();
            }
        }

        #endregion

        #region Debug
        protected void DrawSpawnZoneGizmo(Color color, bool useLongLine = false)
        {
            // Uses GirlImaginaryPosOnStairs rather than GirlPosOnStairs, so the drawn range may
            // differ from where CreateNewRightObj spawns. With useLongLine it draws 100 units each
            // way instead.
            var girlPosReferencePoint = Controller.GirlImaginaryPosOnStairs; //girl is a point which is alway of ShiftedY
            Vector3 intersectionPoint;
            Math3d.LineLineIntersection(out intersectionPoint, girlPosReferencePoint, GenerationMovingVector,
                new Vector3(_posXCreationCursor, MainCameraRect.yMin, girlPosReferencePoint.z),
                new Vector3(_posXCreationCursor, MainCameraRect.yMin, girlPosReferencePoint.z) -
                new Vector3(_posXCreationCursor, MainCameraRect.yMax, girlPosReferencePoint.z));
            if (SpawnYPosByPercentagedDistance == true)
            {
                UnityEngine.Debug.DrawLine(
               new Vector2(_posXCreationCursor, intersectionPoint.y + (!useLongLine ? (MainCameraRect.yMax - intersectionPoint.y) * BotPointOfSpawningRange : 100f)),
               new Vector2(_posXCreationCursor, intersectionPoint.y + (!useLongLine ? (MainCameraRect.yMax - intersectionPoint.y) * TopPointOfSpawningRange : -100f)),
               color);
            }
            else
            {
                UnityEngine.Debug.DrawLine(
                   new Vector2(_posXCreationCursor, intersectionPoint.y + (!useLongLine ? BotPointOfSpawningRange : 100f)),
                   new Vector2(_posXCreationCursor, intersectionPoint.y + (!useLongLine ? TopPointOfSpawningRange : -100f)),
                   color);
            }
        }
        #endregion

        #region Inner and Anonymouse Classes

        /// <summary>
        /// Start settings read once in OnAwake.
        /// </summary>
        public class ParamsClass
        {
            public readonly float FirstSpawnPosX;
            public readonly bool FirstSpawnWithNextObjXOffset;

            public ParamsClass(float firstSpawnPosX, bool firstSpawnWithNextObjXOffset = false)
            {
                FirstSpawnPosX = firstSpawnPosX;
                FirstSpawnWithNextObjXOffset = firstSpawnWithNextObjXOffset;
            }
        }

        #endregion
    }
}
