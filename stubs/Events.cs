// Stand-in for Unity's events (namespace UnityEngine.Events): a list of listeners called in turn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Обработчик события
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// Событие со списком обработчиков
    /// </summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>
        /// Добавить обработчик
        /// </summary>
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>
        /// Убрать обработчик
        /// </summary>
        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        /// <summary>
        /// Вызвать обработчики (обработчик может убрать себя во время вызова)
        /// </summary>
        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
