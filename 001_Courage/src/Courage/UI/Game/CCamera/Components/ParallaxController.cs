/*
 * Moves registered objects and generator cursors along with the camera to fake depth. On each
 * LateUpdate in which the camera has moved, every entry shifts by the camera's movement since the
 * last applied frame, times the entry's scale and ParallaxPower. XY entries move on both axes; X
 * entries and cursor entries move only on X; z is never changed. The three entry lists are created
 * in OnAwake, so registering or removing entries requires OnAwake to have run.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic; using System;
using SyroLio.Core;using SyroLio.UI;using SyroLio.UI.Commands;using Courage.UI.Game.Commands;using Courage.UI;using Courage.Domain;using UnityEngine.SceneManagement;using Courage.Domain.Game;using Courage.UI.Game;using Courage.UI.Game.Characters.Girl;using Courage.UI.Game.Characters.Enemies;using Random = UnityEngine.Random; using Courage.UI.Game.CCamera;using Courage.UI.Ads;using Courage.UI.Game.CCamera.States;
using Courage.UI.Components;
using DG.Tweening;

namespace Courage.UI.Game.CCamera.Components
{
	/// <summary>
	/// Класс, который эмулирует эффект паралакса
	/// </summary>
    public class ParallaxController : MGComponent
    {  
		/// <summary>
		/// Global multiplier on every entry's scale: 0 stops all parallax movement, and 1 uses the
		/// scales as given.
		/// </summary>
		public float ParallaxPower = 1f;
        public Transform cameraTransform;

        //данные для эффекта Parallax
        private Vector3 _prevCameraPos;
        private List<ObjForParallaxingContainer> _objsForXYParallaxing; 
        private List<ObjForParallaxingContainer> _objsForXParallaxing; 
        private List<GenerateObjectsCommandForParallaxingXPosCursorContainer> _generateObjectsCommandsForParallaxingXPosCursorContainers;
         
        protected override void OnAwake()
        {
            base.OnAwake();

            _objsForXYParallaxing = new List<ObjForParallaxingContainer>();
            _objsForXParallaxing = new List<ObjForParallaxingContainer>();
            _generateObjectsCommandsForParallaxingXPosCursorContainers = new List<GenerateObjectsCommandForParallaxingXPosCursorContainer>();
        }
        protected override void OnStart()
        {
            base.OnStart();

            // Seeds the previous position so the first moved frame applies only the movement since
            // OnStart. cameraTransform must be assigned by then.
            _prevCameraPos = cameraTransform.position;
        }
        private void LateUpdate()
        {
            // An unmoved camera would give zero deltas anyway, so skipping the frame changes no
            // positions.
            if (cameraTransform.position == _prevCameraPos)//минор оптимизация
                return;

            ApplyParallaxForObjs(_objsForXYParallaxing, true, true);
            ApplyParallaxForObjs(_objsForXParallaxing, true, false);
            ApplyParallaxForGenerateObjectsCommandsForXParallaxingCursor();

            // Updated only after all three passes, so every pass uses the same frame delta.
            _prevCameraPos = cameraTransform.position;
        } 

        private void ApplyParallaxForObjs(List<ObjForParallaxingContainer> objsForParallaxing, bool isXParallaxing, bool isYParallaxing)
        {
            foreach(var objContainer in objsForParallaxing)
            {
                // Example: camera x goes from 10 to 10.5 with scale 0.4 and power 1, so the object
                // moves 0.2. A scale of 1 moves it exactly with the camera, and 0 leaves it in
                // place.
                float deltaX = isXParallaxing ? (cameraTransform.position.x - _prevCameraPos.x) * objContainer.ParallaxingScale * ParallaxPower : 0;
                float deltaY = isYParallaxing? (cameraTransform.position.y - _prevCameraPos.y) * objContainer.ParallaxingScale * ParallaxPower : 0;

                objContainer.ObjForParallaxing.position = new Vector3(objContainer.ObjForParallaxing.position.x + deltaX,
                                                                      objContainer.ObjForParallaxing.position.y + deltaY,
                                                                      objContainer.ObjForParallaxing.position.z);
            }
        }
        /// <summary>
        /// Uses the object's current z as its scale, so an object at z 0.5 follows half of the
        /// camera's movement. Registering the same transform twice creates two entries and doubles
        /// its movement.
        /// </summary>
        public void AddObjForXYParallaxing(Transform objTransform)
        {
            AddObjForXYParallaxing(objTransform, objTransform.position.z);
        }
        public void AddObjForXYParallaxing(Transform objTransform, float parallaxingScale)
        {
            _objsForXYParallaxing.Add(new ObjForParallaxingContainer(objTransform, parallaxingScale));
        }
        public void RemoveObjFromXYParallaxing(Transform objTransform)
        {
            // Matches by transform reference and removes every matching entry, duplicates
            // included; removing a transform that was never added changes nothing.
            _objsForXYParallaxing.RemoveAll(container=>container.ObjForParallaxing==objTransform);
        }

        public void AddObjForXParallaxing(Transform objTransform)
        {
            _objsForXParallaxing.Add(new ObjForParallaxingContainer(objTransform, objTransform.position.z));
        }
        public void RemoveObjFromXParallaxing(Transform objTransform)
        {
            _objsForXParallaxing.RemoveAll(container => container.ObjForParallaxing == objTransform);
        }
        private void ApplyParallaxForGenerateObjectsCommandsForXParallaxingCursor()
        {
            foreach (var commandContainer in _generateObjectsCommandsForParallaxingXPosCursorContainers)
            {
                float deltaX = (cameraTransform.position.x - _prevCameraPos.x) * commandContainer.ParallaxingScale * ParallaxPower;

                // Adds the same X amount that a transform entry with this scale would move.
                commandContainer.commandForParallaxingCursor.PosXCreationCursor += deltaX;
            }
        }

        public void AddGenerateObjectsCommandForXParallaxing(ICreatorByXPosCursorCommand command, float parallaxingScale)
        {
            _generateObjectsCommandsForParallaxingXPosCursorContainers.Add(new GenerateObjectsCommandForParallaxingXPosCursorContainer(command, parallaxingScale));
        }
        public void RemoveGenerateObjectsCommandForXParallaxing(ICreatorByXPosCursorCommand command)
        {
            _generateObjectsCommandsForParallaxingXPosCursorContainers.RemoveAll(container => container.commandForParallaxingCursor==command);
        }
    }
} 
