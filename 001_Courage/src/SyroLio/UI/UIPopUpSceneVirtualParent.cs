namespace SyroLio.UI
{
    /// <summary>
    /// Виртуальный клас для обработки родительских сцен с pop-up как элементами
    /// </summary>
    internal sealed class UIPopUpSceneVirtualParent : UIPopUpController
    {
        /// <summary>
        /// Результат работы на сцене.
        /// </summary>
        /// <value>The result.</value>
        public override object Result { get { return _result; } }

        /// <summary>
        /// Fixed at construction. Result returns it unchanged.
        /// </summary>
        private readonly object _result;

        public UIPopUpSceneVirtualParent(object result)
        {
            _result = result;
        }

        /// <summary>
        /// Base OnStart is skipped, so no glass is added and the pop-up never counts as started.
        /// Close therefore does nothing.
        /// </summary>
        public override void OnStart(object[] args)
        {
            // fake
        }
    }
}
