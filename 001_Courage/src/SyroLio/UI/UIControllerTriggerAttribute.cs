using System;

namespace SyroLio.UI
{
    /// <summary>
    /// Базовый класс для атрибута, управляющего событием запуска контроллера
    /// </summary>
    public abstract class UIControllerTriggerAttribute : Attribute
    {
        /// <summary>
        /// Событие завершения обработки триггера
        /// </summary>
        public event Action<UIControllerTriggerAttribute> Finish;
        
        /// <summary>
        /// Метод-триггер для запуска событием загрузки контроллера
        /// </summary>
        public abstract  void OnControllerStart(UIController controller);
        
        /// <summary>
        /// Subclasses call this when trigger handling is done. With no subscriber it does nothing.
        /// </summary>
        protected void FinishTrigger()
        {
            if(Finish != null)
                Finish(this);
        }
    }
}
