using SyroLio.Core;
using SyroLio.UI.Commands;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SyroLio.UI
{
    /// <summary>
    /// UI manager.
    /// </summary>
    public sealed class UIManager
    {
        #region Events

        /// <summary>
        /// Fired when the scene loaded. Fired once for each loaded scene.
        /// </summary>
        public static event Action SceneLoaded;

        /// <summary>
        /// Occurs when pop up is opened.
        /// </summary>
        public static event System.Action<UIPopUpController> PopUpIsOpen;

        #endregion
        /// <summary>
        /// Created lazily by Instance. Only the pop-up list is per-instance; everything else is
        /// static.
        /// </summary>
        private static UIManager _instance;     // Instance of manager

        /// <summary>
        /// Fired when a pop up is closed.
        /// </summary>
        /// <param name="popUp"></param>
        private static void OnPopUpClose(UIPopUpController popUp)
        {
            if (Instance._popUps.Contains(popUp))
            {
                Instance._popUps.Remove(popUp);
            }

            // Destroy takes effect at the end of the frame, so the pop-up is hidden first to
            // disappear at once.
            popUp.gameObject.SetActive(false);
            GameObject.Destroy(popUp.gameObject);
        }

        // Current scene's controller.
        private static UISceneController _currentSceneController;

        /// <summary>
        /// Gets the current scene controller.
        /// </summary>
        /// <value>The current scene controller.</value>
        public static UISceneController CurrentSceneController
        {
            get { return _currentSceneController; }
        }

        /// <summary>
        /// Scene controllers stack.
        /// </summary>
        private static readonly Stack<UIController> _controllers = new Stack<UIController>();

        /// <summary>
        /// Scene controllers args stack.
        /// </summary>
        private static readonly Stack<object[]> _args = new Stack<object[]>();

        /// <summary>
        /// Type of the current scene.
        /// </summary>
        private static Type _currentSceneType;

        /// <summary>
        /// Type of the loading scene controller.
        /// </summary>
        public static readonly Type LoadingSceneType = typeof (UISceneController);

        /// <summary>
        /// Pop ups.
        /// </summary>
        private readonly List<UIPopUpController> _popUps;

        private UIManager()
        {
            _popUps = new List<UIPopUpController>();
        }

        /// <summary>
        /// Gets the instance of UIManager.
        /// </summary>
        /// <value>The instance.</value>
        private static UIManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UIManager();

                return _instance;
            }
        }

        /// <summary>
        /// Pushes controller to stack
        /// </summary>
        /// <param name="controller"></param>
        internal static void RegisterController(UIController controller)
        {
            // Every controller is stacked. Scene controllers also become current and raise
            // SceneLoaded once per registration.
            _controllers.Push(controller);

            if (controller is UISceneController)
            {
                _currentSceneController = (UISceneController)controller;
                // Fire scene loaded event.
                if (SceneLoaded != null)
                    SceneLoaded();
            }
        }

        /// <summary>
        /// Pops controller from stack
        /// </summary>
        internal static void UnregisterController()
        {
            // On an empty stack this does nothing instead of throwing InvalidOperationException.
            if(_controllers.Count > 0)
                _controllers.Pop();
        }

        /// <summary>
        /// Each Load pushes one args array, and the starting controller takes it here. With none
        /// pending it returns an empty array.
        /// </summary>
        public static object[] PollArgs(UIController controller)
        {
            if (controller is UISceneController)
            {
                // Load cleared the current scene controller, so the scene controller is set again
                // as soon as it asks for its args.
                _currentSceneController = (UISceneController) controller;
            }

            if (_args.Count > 0)
                return _args.Pop();

            return new object[0];
        }
        
        public static AsyncOperation Load(Type type)
        {
            return Load(type, new object[0]);
        }

        public static AsyncOperation Load(Type type, object[] args)
        {
            // Reset before loading, so ShowBlocker and HideBlocker do nothing until the new
            // scene's controller appears.
            _currentSceneController = null;

            _controllers.Clear();

            _currentSceneType = type;

            _args.Push(args);

            var attribute = GetAttribute<UISceneNameAttribute>(_currentSceneType);

            // The type must carry UISceneNameAttribute. Without it this throws before any scene
            // load starts.
            if (attribute == null)
                throw new Exception(String.Format("Scene name for type {0} not defined. Use UISceneNameAttribute", _currentSceneType));

            return SceneManager.LoadSceneAsync(attribute.Name);
        }

        /// <summary>
        /// A null controller is tolerated. It is removed from the list before being destroyed, so
        /// later sorting orders count only the remaining pop-ups.
        /// </summary>
        public static void ClosePopUp(UIPopUpController controller)
        {
            if (Instance._popUps.Contains(controller)) {
                Instance._popUps.Remove(controller);
            }
            if(controller != null)
                GameObject.Destroy(controller.gameObject);
        }

        private static T GetAttribute<T>(Type type)
            where T : Attribute
        {
            // true includes inherited attributes. The first match is returned, or null if there is
            // none.
            var attributes = type.GetCustomAttributes(true);

            foreach (var attribute in attributes)
            {
                if (attribute is T)
                    return attribute as T;
            }

            return null;
        }

        /// <summary>
        /// Opens the pop up using cached pop up
        /// </summary>
        /// <param name="cachedPopUp">Cached pop up.</param>
        /// <param name="args">Arguments.</param>
        /// <typeparam name="T">T shoudl be derived from the UIPopUpController</typeparam>
        public static T OpenPopUpFromCachedPopUp<T>(T cachedPopUp, params object[] args)
            where T : UIPopUpController
        {
            // The old singleton instance is closed before the new one is created, so
            // FindObjectOfType cannot return the new one.
            PreOpenPopUp<T>();

            var controller = CreatePopUpInstanceFromCachedPopUp(cachedPopUp);
            controller = PostOpenPopUp(controller, args);

            return controller;
        }

        /// <summary>
        /// Opens the pop up.
        /// </summary>
        /// <param name="prefabFilePath">Prefab file path.</param>
        /// <param name="args">Arguments.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static T OpenPopUp<T>(string prefabFilePath, params object[] args)
            where T : UIPopUpController
        {
            PreOpenPopUp<T>();

            var controller = CreatePopUpInstance<T>(prefabFilePath);
            controller = PostOpenPopUp(controller, args);
            
            return controller;
        }

        private static void PreOpenPopUp<T>()
            where T : UIPopUpController
        {

            var containsSingletoneAttribute = false;
            // false means only attributes declared on T itself count. An attribute on a base class
            // does not make T a singleton.
            foreach (var attr in typeof(T).GetCustomAttributes(false))
                if (attr as SyroLio.Core.SingletoneAttribute != null)
                {
                    containsSingletoneAttribute = true;
                    break;
                }

            if (containsSingletoneAttribute)
            {
                // Finds only one active instance, so at most one existing copy is closed.
                var singletonePopUp = (UIPopUpController)UnityEngine.Object.FindObjectOfType<T>();

                if (singletonePopUp != null)
                    ClosePopUp(singletonePopUp);
            }
        }

        /// <summary>
        /// Creates the pop up instance.
        /// </summary>
        /// <returns>The pop up instance.</returns>
        /// <param name="prefabFilePath">Prefab file path.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        private static T CreatePopUpInstance<T>(string prefabFilePath)
            where T : UIPopUpController
        {
            return PrefabFactory.CreateInstance<T>(prefabFilePath);
        }

        /// <summary>
        /// Creates the pop up instance from cached pop up
        /// </summary>
        /// <returns>The pop up instance.</returns>
        /// <param name="cachedPopUp">Cached pop up.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        private static T CreatePopUpInstanceFromCachedPopUp<T>(T cachedPopUp)
            where T : UIPopUpController
        {
            // Instantiate keeps the source's active state, so the copy is activated explicitly.
            var instance = GameObject.Instantiate(cachedPopUp);
            instance.gameObject.SetActive(true);
            return instance;
        }

        /// <summary>
        /// Posts the open pop up.
        /// </summary>
        /// <returns>The open pop up.</returns>
        /// <param name="controller">Controller.</param>
        /// <param name="args">Arguments.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        private static T PostOpenPopUp<T>(T controller, params object[] args)
            where T : UIPopUpController
        {
            //A new popup is opened.
            if(PopUpIsOpen != null)
                PopUpIsOpen(controller);

            Instance._popUps.Add(controller);
            controller.OnStart(args);

            // The first pop-up gets 11, and each later one one more than the newest still open, so
            // newer pop-ups draw above older ones.
            var newest = Instance._popUps.Count > 1 ? Instance._popUps[Instance._popUps.Count - 2] : null;
            controller.SortingOrder = newest != null ? newest.SortingOrder + 1 : 11; // слой должен быть выше единиц UI

            return controller;
        }

        public static void ShowBlocker(bool withLoadingMessage = true)
        {
            // Does nothing while no scene controller is current, for example between Load and the
            // new scene starting.
            if (null == _currentSceneController)
                return;
            
            _currentSceneController.ShowBlocker();
        }

        /// <summary>
        /// Hides the blocker.
        /// </summary>
        public static void HideBlocker()
        {
            if (null != _currentSceneController)
                _currentSceneController.HideBlocker();
        }

        /// <summary>
		/// Показывает диалог с предупреждением.
		/// </summary>
		/// <param name="message">Текст сообщения.</param>
		/// <param name="onPromtDialogClose">Метод, выполняющийся при закрытии диалога.</param>
		public static void ShowWarningDialog(string message, System.Action<PromptDialogCommand> onPromtDialogClose)
        {
            // The callback is registered as a responder on the command's async token.
            MonoCommand.Execute<PromptDialogCommand>(
                new PromptDialogCommand.Parameters(message))
                .AsyncToken.AddResponder(new Responder<PromptDialogCommand>(onPromtDialogClose));
        }

        /// <summary>
        /// Показывает диалог с предупреждением.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        public static void ShowWarningDialog(string message)
        {
            MonoCommand.Execute<PromptDialogCommand>(
                new PromptDialogCommand.Parameters(message));
        }
    }
}
